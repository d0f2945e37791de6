using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The shop's products and their purchase: a coin or note pack is added to the player's
    /// balance; every result is raised for the screen that asked for it.
    /// </summary>
    public class IAPManager : MonoBehaviour
    {
        public static IAPManager Instance;

        public static event Action<ProductData> OnPurchaseSuccess;
        public static event Action OnPurchaseCancel;

        public Purchaser purchaser;
        public List<ProductData> products = new List<ProductData>();

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            // Runs in Start, after every Awake, so IAPManager.Instance is set before any store
            // callback arrives.
            purchaser.InitializePurchasing(products);
        }

        #region ButtonMethods
        public void BuyProduct(int productIndex)
        {
            // Both OnPurchased and OnPurchaseFailed hide this view again.
            UIManager.Instance.processView.ShowView();
            purchaser.BuyProductID(products[productIndex].productId);
        }
        #endregion

        internal void OnPurchased(string productId)
        {
            // productId must be one of the ids in products, which are the only ones given to the
            // store.
            ProductData product = products.Find(x => x.productId == productId);
            if (product.currencyType == CurrencyType.COIN)
            {
                DataManager.Instance.playerData.PurchaseCoin(product.coin);
                // The stored balance is raised first because the top bar counts up from balance
                // minus coin.
                UIManager.Instance.topBarView.AddCoins(product.coin, true);
            }
            else if (product.currencyType == CurrencyType.NOTES)
            {
                // A notes pack also keeps its amount in coin.
                DataManager.Instance.playerData.AddNotes(product.coin, false);
            }
            UIManager.Instance.processView.HideView();
            if (OnPurchaseSuccess != null)
                OnPurchaseSuccess(product);
        }

        internal void OnPurchaseFailed()
        {
            UIManager.Instance.processView.HideView();
            if (OnPurchaseCancel != null)
                OnPurchaseCancel();
        }
    }
}
