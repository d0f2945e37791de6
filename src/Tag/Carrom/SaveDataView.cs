using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>
    /// A popup that shows a message; its retry button saves the player data again.
    /// </summary>
    public class SaveDataView : BaseView
    {
        public Text textMessage;

        public void ShowView(string message)
        {
            textMessage.text = message;
            base.ShowView();
        }

        #region ButtonMethods
        public void OnRetry()
        {
            DataManager.Instance.SavePlayerData(true);
        }
        #endregion
    }
}
