/*
 * Closes this popup and the shared process view when a purchase succeeds or is cancelled while the
 * popup is enabled. Only a SPECIAL-currency SPECIAL_PACK_2 product credits its coins to the saved
 * player data, animates the top bar and notifies the striker purchase view. Every success, for any
 * product, logs an in_app_purchases event with the product id in lower case.
 */
using EnergySuite;

namespace Tag.Carrom
{
    public class SpacialPackPopupView : BaseView
    {
        private void OnEnable()
        {
            IAPManager.OnPurchaseSuccess += IAPManager_OnPurchaseSuccess;
            IAPManager.OnPurchaseCancel += IAPManager_OnPurchaseCancel;
        }

        private void OnDisable()
        {
            IAPManager.OnPurchaseSuccess -= IAPManager_OnPurchaseSuccess;
            IAPManager.OnPurchaseCancel -= IAPManager_OnPurchaseCancel;
        }

        private void IAPManager_OnPurchaseSuccess(ProductData productData)
        {
            if (productData.currencyType == CurrencyType.SPECIAL && productData.productType == ProductType.SPECIAL_PACK_2)
            {
                DataManager.Instance.playerData.PurchaseCoin(productData.coin);
                UIManager.Instance.topBarView.AddCoins(productData.coin, false);
                UIManager.Instance.topBarView.effectCoin.Play();
                UIManager.Instance.strikerPurchaseView.OnPurchaseSpacialStrikerPack();
            }
            NORRERIA.instance.LogEvent("in_app_purchases", productData.productId.ToLower());
            HideView();
            UIManager.Instance.processView.HideView();
        }

        private void IAPManager_OnPurchaseCancel()
        {
            HideView();
            UIManager.Instance.processView.HideView();
        }
    }
}
