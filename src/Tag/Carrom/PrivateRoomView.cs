namespace Tag.Carrom
{
    /// <summary>Private rooms: make one from the room picker and share its code, or join one by code.</summary>
    public class PrivateRoomView : BaseView
    {
        #region ButtonMethods
        public void OnCreate()
        {
            SoundManager.Instance.PlayButtonSFX();
            GameManager.Instance.matchMode = MatchMode.PRIVATE_ROOM;
            HideView();
            UIManager.Instance.roomSelection.ShowView();
        }

        public void OnJoin()
        {
            SoundManager.Instance.PlayButtonSFX();
            HideView();
            UIManager.Instance.panelJoinRoomView.ShowView();
        }

        public void OnBack()
        {
            SoundManager.Instance.PlayButtonSFX();
            HideView();
            UIManager.Instance.mainView.ShowView();
        }
        #endregion
    }
}
