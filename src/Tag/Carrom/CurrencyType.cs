/*
 * Three currencies; COIN is pinned at zero, so it is the default.
 */
namespace Tag.Carrom
{
    public enum CurrencyType
    {
        COIN=0,
        NOTES,
        SPECIAL
    }
}
