/*
 * Aiming style; TRAJECTORY is pinned at zero, so it is the default.
 */
namespace Tag.Carrom
{
    public enum PlayerAim
    {
        TRAJECTORY=0,
        SLINGSHOT
    }
}
