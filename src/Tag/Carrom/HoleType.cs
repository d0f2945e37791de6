/*
 * Marks a pocket as one-time or multiple-time; ONE_TIME_POCKET is zero and the default.
 */
namespace Tag.Carrom
{
    public enum HoleType
    {
        ONE_TIME_POCKET,
        MULTIPLE_TIME_POCKET
    }
}
