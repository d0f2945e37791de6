/*
 * Three behaviour tiers, EASY through HARD, numbered 0 to 2 in order.
 */
namespace Tag.Carrom
{
    public enum BehaviourProfileMode
    {
        EASY,
        MEDIUM,
        HARD
    }
}
