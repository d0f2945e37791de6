/*
 * DEFAULT is last at 3, so an unset value reads as EASY, not DEFAULT.
 */
namespace Tag.Carrom
{
    public enum DifficultyOfShot
    {
        EASY,
        MEDIUM,
        HARD,
        DEFAULT
    }
}
