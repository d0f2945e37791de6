/*
 * Protector kinds, NONE pinned at zero, then FIXED at 1 and MOVING at 2.
 */
namespace Tag.Carrom
{
    public enum ProtectorType
    {
        NONE=0,
        FIXED, //Gray 
        MOVING //Silver
    }
}
