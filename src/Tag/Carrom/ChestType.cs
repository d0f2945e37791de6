/*
 * Chest kinds, with NONE at zero so an unset value reads as NONE.
 */
namespace Tag.Carrom
{
    public enum ChestType
    {
        NONE,
        KING,
        COIN
    }
}
