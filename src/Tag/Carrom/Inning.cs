/*
 * Two innings numbered 0 and 1, so FIRST is the default value.
 */
namespace Tag.Carrom
{
    public enum Inning
    {
        FIRST,
        SECOND
    }
}
