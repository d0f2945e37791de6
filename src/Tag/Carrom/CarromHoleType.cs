/*
 * Corners are 0 to 3 and NONE is 4, so an unset value reads as TOP_LEFT.
 */
namespace Tag.Carrom
{
    public enum CarromHoleType
    {
        TOP_LEFT,
        TOP_RIGHT,
        BOTTOM_LEFT,
        BOTTOM_RIGHT,
        NONE
    }
}
