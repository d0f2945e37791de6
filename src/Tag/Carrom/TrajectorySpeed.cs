/*
 * Three trajectory speeds numbered 0 to 2, so an unset value reads as SLOW, not NORMAL.
 */
namespace Tag.Carrom
{
    public enum TrajectorySpeed
    {
        SLOW,
        NORMAL,
        FAST
    }
}
