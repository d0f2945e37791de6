namespace Tag.Carrom
{
    /// <summary>
    /// The room picker: a card per room of the game server. Playing a room checks its entry fee
    /// against the player's coins, then looks for an opponent there.
    /// </summary>
    public class RoomSelection : BaseView
    {
        public Scroller scroller;

        public override void ShowView()
        {
            for (int i = 0; i < scroller.panels.Length && i < RoomManager.Instance.rooms.Count; i++)
                scroller.panels[i].SetData(RoomManager.Instance.rooms[i]);
            base.ShowView();
        }

        #region ButtonMethods
        public void OnPlay(int roomIndex)
        {
            SoundManager.Instance.PlayButtonSFX();
            RoomDataModel room = RoomManager.Instance.rooms[roomIndex];
            if (DataManager.Instance.playerData.coins < room.entryCoins)
            {
                PopUp.Instance.messageRoomNotEnoughCoinsView.ShowView();
                return;
            }
            GameManager.Instance.roomDetail = room;
            room.SetCurrentRoomSettings();
            GameManager.Instance.matchMode = MatchMode.RANDOM;
            HideView();
            UIManager.Instance.topBarView.HideView();
            UIManager.Instance.findingOppoentView.ShowView();
            NetworkManager.Instance.SetNetwork(NetworkManager.Instance.punNetwork);
            NetworkManager.Instance.network.CreateOrJoinGame(OnEnterToLobby);
        }

        public void OnBack()
        {
            SoundManager.Instance.PlayButtonSFX();
            HideView();
            UIManager.Instance.mainView.ShowView();
        }
        #endregion

        private void OnEnterToLobby(bool isSuccess)
        {
            if (isSuccess)
                return;
            UIManager.Instance.findingOppoentView.HideView();
            PopUp.Instance.messageView.ShowView(NetworkManager.Instance.network.lastError, null);
        }
    }
}
