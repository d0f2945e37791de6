/*
 * Whether the striker is FIXED or MOVABLE; FIXED is zero and the default.
 */
namespace Tag.Carrom
{
    public enum StrikerType
    {
        FIXED,
        MOVABLE
    }
}
