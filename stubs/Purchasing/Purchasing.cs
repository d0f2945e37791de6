// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: the store's products have
// the prices in store.json, and every purchase answers unpaid (cancelled by the user) unless a
// test has told the store to pay.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
        UserCancelled
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
    }

    public class ProductCollection
    {
        public readonly List<Product> all = new List<Product>();

        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public interface IPurchasingModule
    {
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Answers on the next frame, as the store does, with the products it sells.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener);
            foreach (ProductDefinition definition in builder.products)
            {
                string price;
                // A product missing from store.json gets an empty price string; Unity IAP takes
                // prices from the store itself.
                store.products.all.Add(new Product { definition = definition, metadata = new ProductMetadata { localizedPriceString = Store.Prices.TryGetValue(definition.id, out price) ? price : "" } });
            }
            // This stub never calls OnInitializeFailed; Unity IAP calls it when initialization
            // fails, for example when purchasing is unavailable.
            Engine.Post(() => listener.OnInitialized(store, store));
        }
    }

    /// <summary>The store: only a test's own call to PayPurchases makes a purchase go through.</summary>
    public class Store : IStoreController, IExtensionProvider
    {
        internal static readonly Dictionary<string, string> Prices =
            JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "store.json")));

        private static bool paysPurchases;
        private readonly IStoreListener listener;

        internal Store(IStoreListener listener)
        {
            this.listener = listener;
        }

        public ProductCollection products { get; } = new ProductCollection();

        public static void PayPurchases(bool pays) => paysPurchases = pays;

        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId);
            Engine.Post(() =>
            {
                // The result of ProcessPurchase is ignored here; in Unity IAP, Pending keeps the
                // purchase open until it is confirmed.
                if (paysPurchases) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
            });
        }
    }
}
