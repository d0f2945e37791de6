/*
 * Coin colours plus KING, with NONE at zero as the default value.
 */
namespace Tag.Carrom
{
    public enum CoinType
    {
        NONE,
        BLACK,
        WHITE,
        KING
    }
}
