/*
 * ShowView pairs card i with room i, up to the shorter of the two lists. OnPlay turns away a room
 * the player can't afford. Otherwise it stores the room in GameManager, applies its settings,
 * switches to the PUN network and starts the game creation that suits the match mode, and each
 * path shows a waiting panel. OnEnterToLobby is the shared result callback: success needs nothing
 * here, while failure closes every waiting panel and shows the network's last error.
 */
namespace Tag.Carrom
{
    /// <summary>
    /// The room picker: a card per room of the game server. Playing a room checks its entry fee
    /// against the player's coins, then, by the match mode, challenges the friend chosen, makes a
    /// private room, or looks for an opponent there.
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
            // Having exactly the fee is enough: with 100 coins a 100-coin room passes and a
            // 101-coin room does not.
            if (DataManager.Instance.playerData.coins < room.entryCoins)
            {
                PopUp.Instance.messageRoomNotEnoughCoinsView.ShowView();
                return;
            }
            GameManager.Instance.roomDetail = room;
            room.SetCurrentRoomSettings();
            HideView();
            // The network is set before any of the branches below reads
            // NetworkManager.Instance.network.
            NetworkManager.Instance.SetNetwork(NetworkManager.Instance.punNetwork);
            if (GameManager.Instance.matchMode == MatchMode.FRIENDLY_MATCH)
            {
                SocketManager.Instance.SendChallenge(UIManager.Instance.panelFriendlyMatchView.friendData.facebookId, roomIndex);
                UIManager.Instance.panelFriendlyMatchView.ShowView(true);
                NetworkManager.Instance.network.CreateGameForPlayWithFriend(OnEnterToLobby);
            }
            else if (GameManager.Instance.matchMode == MatchMode.PRIVATE_ROOM)
            {
                UIManager.Instance.panelPrivateMatchView.ShowView(true);
                NetworkManager.Instance.network.CreateGameForPrivateRoom(isSuccess =>
                {
                    if (isSuccess)
                        SocketManager.Instance.CreatePrivateRoom(roomIndex);
                    else
                        OnEnterToLobby(false);
                });
            }
            else
            {
                // Any mode other than friendly or private, NONE included, is played as RANDOM.
                GameManager.Instance.matchMode = MatchMode.RANDOM;
                UIManager.Instance.topBarView.HideView();
                UIManager.Instance.findingOppoentView.ShowView();
                NetworkManager.Instance.network.CreateOrJoinGame(OnEnterToLobby);
            }
        }

        public void OnBack()
        {
            SoundManager.Instance.PlayButtonSFX();
            GameManager.Instance.matchMode = MatchMode.NONE;
            HideView();
            UIManager.Instance.mainView.ShowView();
        }
        #endregion

        private void OnEnterToLobby(bool isSuccess)
        {
            if (isSuccess)
                return;
            UIManager.Instance.findingOppoentView.HideView();
            UIManager.Instance.panelFriendlyMatchView.HideView();
            UIManager.Instance.panelPrivateMatchView.HideView();
            PopUp.Instance.messageView.ShowView(NetworkManager.Instance.network.lastError, null);
        }
    }
}
