/*
 * Connects the game to Unity IAP. InitializePurchasing registers each product as a consumable and
 * starts initialization with this object as the listener. The store controller handed back is kept
 * and used for purchases once it is there. Results go to IAPManager: a processed purchase reports
 * its product id and is completed at once, and failures call OnPurchaseFailed, including a
 * purchase tried before the store is ready.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Tag.Carrom
{
    /// <summary>Talks to the store: sets up the products, buys one, and reports how it went to IAPManager.</summary>
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Static, so every Purchaser shares it; it stays null until OnInitialized runs, and that
        /// null is what IsInitialized checks.
        /// </summary>
        public static IStoreController m_StoreController;

        public void InitializePurchasing(List<ProductData> products)
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (ProductData product in products)
                builder.AddProduct(product.productId, UnityEngine.Purchasing.ProductType.Consumable);
            UnityPurchasing.Initialize(this, builder);
        }

        public bool IsInitialized()
        {
            return m_StoreController != null;
        }

        public void BuyProductID(string productId)
        {
            if (IsInitialized())
                m_StoreController.InitiatePurchase(productId);
            else
                IAPManager.Instance.OnPurchaseFailed();
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            m_StoreController = controller;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // After a failed initialization the controller stays null, so every later BuyProductID
            // reports a failed purchase.
            Debug.LogWarning("Store not initialized: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            IAPManager.Instance.OnPurchased(e.purchasedProduct.definition.id);
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            IAPManager.Instance.OnPurchaseFailed();
        }
    }
}
