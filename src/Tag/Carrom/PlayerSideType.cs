/*
 * Side a player occupies, with NONE at zero as the default value.
 */
namespace Tag.Carrom
{
    public enum PlayerSideType
    {
        NONE,
        FRONT,
        BACK,
        LEFT,
        RIGHT
    }
}
