/*
 * Striker tier, Standard or Premium; Standard is zero and the default.
 */
namespace Tag.Carrom
{
    public enum StrikerCategory
    {
        Standard,
        Premium
    }
}
