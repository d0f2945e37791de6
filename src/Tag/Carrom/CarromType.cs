/*
 * Board shapes, with NONE first so an unset value reads as NONE.
 */
namespace Tag.Carrom
{
    public enum CarromType
    {
        NONE,
        CIRCULER,
        ROUNDED_RECTANGLE,
        DEFAULT_SQUARE,
        DEFAULT_SQUARE_WITHOUT_HOLES
    }
}
