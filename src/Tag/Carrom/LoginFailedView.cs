using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>
    /// A popup that shows a message; its button goes back to the login view.
    /// </summary>
    public class LoginFailedView : BaseView
    {
        public Text textMessage;

        public void ShowView(string message)
        {
            textMessage.text = message;
            base.ShowView();
        }

        #region ButtonMethods
        public void OnOk()
        {
            HideView();
            UIManager.Instance.loginView.ShowView();
        }
        #endregion
    }
}
