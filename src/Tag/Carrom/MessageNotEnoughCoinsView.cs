/*
 * Offers a player short of coins two ways out: the shop tab on the main view, or a rewarded video
 * worth 100 coins. Every ad outcome hides the view, and OnWatched pays only when the video was
 * completed.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Tag.Carrom
{
    public class MessageNotEnoughCoinsView : BaseView
    {
        
        void OnWatched(bool isWatched)
        {
            if (isWatched)
            {
                DataManager.Instance.playerData.AddCoin(100, false);
            }
            HideView();
        }
        #region ButtonMethod
        public void OnShop()
        {
            UIManager.Instance.roomSelection.HideView();
            UIManager.Instance.mainView.ShowView();
            // Selects bottom tab 0 and moves the shop's scroll bar through
            // SetScrollbarValue(true).
            UIManager.Instance.mainView.bttomButtonAnimation.OnButtonClick(0);
            UIManager.Instance.shopView.SetScrollbarValue(true);
            SoundManager.Instance.PlayButtonSFX();
        }

        public void OnAdClick()
        {
            SoundManager.Instance.PlayButtonSFX();
            if (NORRERIA.instance.IsOnline())
            {
                if (NORRERIA.instance.IsVideoAvailable())
                {
                    NORRERIA.instance.ShowVideo("not_enough_coin", OnWatched);
                    ADManager.Instance.LogEvent("not_enough_coin", "yes", AdType.VIDEO, "pull");
                }
                else
                {
                    CommonUIManager.Instance.adsWarningObject.ShowView("not_enough_coin");
                    HideView();
                }
            }
            else
            {
                // SET NO INTERNET
                PopUp.Instance.messageView.ShowView("No Internet Connection!");
                HideView();
            }
        }
        #endregion
    }
}
