/*
 * Goalkeeper stationary or moving, with NONE at zero as the default.
 */
namespace Tag.Carrom
{
    public enum GoalKeeperState
    {
        NONE,
        STATIONARY,
        MOVING
    }
}
