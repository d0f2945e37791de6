/*
 * Room rules, NONE at zero, then CLASSIC, NOGUIDLINE and NOHOMESHOT at 1 to 3.
 */
namespace Tag.Carrom
{
    public enum RoomRuleType
    {
        NONE,
        CLASSIC,
        NOGUIDLINE,
        NOHOMESHOT
    }
}
