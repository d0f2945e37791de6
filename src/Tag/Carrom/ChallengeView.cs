/*
 * Shows a friend's challenge using the challenger and challenge model held by UserHandler, with
 * the room looked up by the challenge's room index. Accepting first compares the player's coins
 * with the room's entry fee, then tells the friend, sets the friendly-match mode and room
 * settings, and joins a room whose code comes from the challenger's id. A coroutine started on
 * show declines the challenge after 30 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>
    /// A friend's challenge: who, and for which room. Accepting joins the friend's match;
    /// declining tells the friend. Unanswered, it is declined after 30 seconds, when the friend
    /// counts it as rejected.
    /// </summary>
    public class ChallengeView : BaseView
    {
        public Text textChallengerName;
        public Text textRoomName;
        public Text textEntryAmount;

        public override void ShowView()
        {
            // roomIndex indexes RoomManager's rooms list directly, so an index outside it throws
            // here.
            RoomDataModel room = RoomManager.Instance.rooms[UserHandler.Instance.challengerModel.roomIndex];
            textChallengerName.text = UserHandler.Instance.challenger.playerName;
            textRoomName.text = room.name;
            textEntryAmount.text = room.entryCoins.ToString();
            base.ShowView();
            // A new timer starts on each show.
            StartCoroutine(DeclineWhenUnanswered());
        }

        #region ButtonMethods
        public void OnAccept()
        {
            SoundManager.Instance.PlayButtonSFX();
            ChallengerModel challenge = UserHandler.Instance.challengerModel;
            RoomDataModel room = RoomManager.Instance.rooms[challenge.roomIndex];
            HideView();
            // With too few coins, the challenge is declined (the friend is told and the challenger
            // removed) and a not-enough-coins message is shown instead.
            if (DataManager.Instance.playerData.coins < room.entryCoins)
            {
                OnDecline();
                PopUp.Instance.messageRoomNotEnoughCoinsView.ShowView();
                return;
            }
            // The friend is told of the acceptance before the join is tried; the join's result
            // arrives in OnEnterToLobby.
            SocketManager.Instance.ManageChallenge(challenge.facebookId, true);
            GameManager.Instance.matchMode = MatchMode.FRIENDLY_MATCH;
            GameManager.Instance.roomDetail = room;
            room.SetCurrentRoomSettings();
            UIManager.Instance.panelFriendlyMatchView.friendData = UserHandler.Instance.challenger;
            UIManager.Instance.panelFriendlyMatchView.ShowView(false);
            NetworkManager.Instance.privateRoomCode = PunNetwork.FriendlyRoomName(challenge.facebookId);
            // The network is set first because the join below goes through
            // NetworkManager.Instance.network.
            NetworkManager.Instance.SetNetwork(NetworkManager.Instance.punNetwork);
            NetworkManager.Instance.network.JoinGameForPlayWithFriend(OnEnterToLobby);
        }

        public void OnDecline()
        {
            SoundManager.Instance.PlayButtonSFX();
            SocketManager.Instance.ManageChallenge(UserHandler.Instance.challengerModel.facebookId, false);
            UserHandler.Instance.RemoveChallenger();
            HideView();
        }
        #endregion

        private IEnumerator DeclineWhenUnanswered()
        {
            yield return new WaitForSeconds(30);
            OnDecline();
        }

        private void OnEnterToLobby(bool isSuccess)
        {
            // On failure the challenger is dropped, the friendly-match panel closes, the main view
            // returns, and the network's last error is shown.
            if (isSuccess)
                return;
            UserHandler.Instance.RemoveChallenger();
            UIManager.Instance.panelFriendlyMatchView.HideView();
            UIManager.Instance.mainView.ShowView();
            PopUp.Instance.messageView.ShowView(NetworkManager.Instance.network.lastError, null);
        }
    }
}
