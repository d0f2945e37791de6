/*
 * Four board sides in the order top, left, bottom, right, numbered 0 to 3.
 */
namespace Tag.Carrom
{
    public enum CarromSideType
    {
        TOP,
        LEFT,
        BOTTOM,
        RIGHT
    }
}
