using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>
    /// The loading panel shown while the player signs in; SetProgress fills its bar to a percent.
    /// </summary>
    public class LoadingView : BaseView
    {
        public Image imageProgress;
        public Text textProgress;

        public void SetProgress(int percent)
        {
            imageProgress.fillAmount = percent / 100f;
            textProgress.text = percent + "%";
        }
    }
}
