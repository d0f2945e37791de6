// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: products have prices, and
// nothing here buys anything.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public string id;
        public ProductMetadata metadata = new ProductMetadata();
    }

    public class ProductCollection
    {
        public readonly List<Product> all = new List<Product>();

        public Product WithID(string id) => all.Find(p => p.id == id);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
    }
}
