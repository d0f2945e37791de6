/*
 * Shows the no-video notice and logs a "no" video pull for the given ad spot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    public class NoAdsAvailableView : BaseView
    {
        public void ShowView(string adSpot)
        {
            base.ShowView();
            ADManager.Instance.LogEvent(adSpot, "no", AdType.VIDEO, "pull");
        }
    }
}
