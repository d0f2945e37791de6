/*
 * Product identifiers: six coin packs, six note packs, two special packs and NO_ADS, numbered 0 to
 * 14 in that order.
 */
namespace Tag.Carrom
{
    public enum ProductType
    {
        COIN_PACK_1,
        COIN_PACK_2,
        COIN_PACK_3,
        COIN_PACK_4,
        COIN_PACK_5,
        COIN_PACK_6,
        NOTE_PACK_1,
        NOTE_PACK_2,
        NOTE_PACK_3,
        NOTE_PACK_4,
        NOTE_PACK_5,
        NOTE_PACK_6,
        SPECIAL_PACK_1,
        SPECIAL_PACK_2,
        NO_ADS
    }
}
