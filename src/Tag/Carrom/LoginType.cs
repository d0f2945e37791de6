/*
 * Login method, GUEST or FB, with NONE at zero for an unset value.
 */
namespace Tag.Carrom
{
    public enum LoginType
    {
        NONE,
        GUEST,
        FB
    }
}
