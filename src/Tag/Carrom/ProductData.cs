using System;

namespace Tag.Carrom
{
    /// <summary>A product of the shop: its store id, its kind and the coins it gives.</summary>
    [Serializable]
    public class ProductData
    {
        public string productId;
        public ProductType productType;
        public CurrencyType currencyType;
        public int coin;
    }
}
