using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Holds the views shared by every scene: the loading panel and the ads warning. Also keeps
    /// the panel the main view opens on next.
    /// </summary>
    public class CommonUIManager : MonoBehaviour
    {
        public static CommonUIManager Instance;

        public LoadingView panelLoadingView;
        public NoAdsAvailableView adsWarningObject;

        public int mainViewDefaultPanelIndex;

        private void Awake()
        {
            Instance = this;
        }

        public void SetMainViewDefaultPanelIndex(int index)
        {
            mainViewDefaultPanelIndex = index;
        }
    }
}
