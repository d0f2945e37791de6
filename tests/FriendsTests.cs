/*
 * Checks friends features with two players at once: Game drives this client, and each SecondClient
 * is another player's client driven by the same tap strings and ended by Dispose or Kill.
 * SignedInFriend signs a SecondClient in through the Facebook login and past the tutorial. Tests
 * use it first to register the friend's account and then to bring the friend online.
 * SecondClient.WaitFor polls a condition up to a limit, and WaitFor with an always-false condition
 * serves as a plain pause.
 */
using System.Linq;
using Tag.Carrom;
using UnityEngine;
using Xunit;

namespace Carrom.Tests
{
    public class FriendsTests
    {
        private static BaseGameMode Match => GameManager.Instance.currentGameMode;

        /// <summary>
        /// Single fails unless exactly one friend row exists; in each test the paired arrays name
        /// each other's ids, and each test uses its own id range.
        /// </summary>
        private static Friend Row => UIManager.Instance.panelFacebookFriendView.generatedFriends.Single();

        private static SecondClient SignedInFriend(string[] facebook)
        {
            var other = new SecondClient(facebook);
            other.Tap("LoginView.OnFB");
            other.Tap("SlingShotTutorial_Manager.PlayGame");
            return other;
        }

        [Fact]
        public void AFriendsRowShowsNameLevelAndStatusAndFollowsThemOnlineAndOffline()
        {
            string[] ann = { "310001", "Ann", "310002" }, bea = { "310002", "Bea", "310001" };
            // The friend is signed in once and that client is disposed, so Ann's list then shows
            // Bea as OFFLINE.
            SignedInFriend(bea).Dispose();
            Game.SignInWithFacebook(ann);
            Assert.True(SecondClient.WaitFor(() => Row.textFriendStatus.text == "OFFLINE", 5));
            Assert.Equal("Bea", Row.textFriendName.text);
            Assert.Equal("1", Row.textXp.text);

            using SecondClient other = SignedInFriend(bea);
            Assert.True(SecondClient.WaitFor(() => Row.textFriendStatus.text == "ONLINE"));
            other.Kill();
            Assert.True(SecondClient.WaitFor(() => Row.textFriendStatus.text == "OFFLINE"));

            // With the friends list cleared, a status change for Bea's id is raised; the test
            // passes as long as handling it doesn't throw.
            UserHandler.Instance.friends = null;
            EventManager.RaiseOnFriendStatusChange(new FriendStatusData { facebookId = "310002" });
        }

        [Fact]
        public void AFriendAcceptsOrDeclinesAChallengeAndABusyOrAbsentFriendIsNotChallenged()
        {
            string[] ann = { "320001", "Ann", "320002" }, bea = { "320002", "Bea", "320001" }, cy = { "320003", "Cy", "320001" };
            SignedInFriend(bea).Dispose();
            Game.SignInWithFacebook(ann);
            using (SecondClient newcomer = SignedInFriend(cy))
            {
                newcomer.Tap("FacebookFriendsView.ShowView");
                newcomer.Tap("Friend.OnChallange");
                newcomer.Tap("RoomSelection.OnPlay 0");
                // Cy lists Ann, but Ann lists only Bea, so after Cy's challenge and a two-unit
                // pause Ann must see no challenge.
                SecondClient.WaitFor(() => false, 2);
                Assert.False(Game.IsShown<ChallengeView>());
            }
            using SecondClient other = SignedInFriend(bea);
            Game.Tap("FacebookFriendsView.ShowView");
            Assert.True(SecondClient.WaitFor(() => Row.data.status == (int)FriendStatus.ONLINE));
            other.Tap("FacebookFriendsView.ShowView");
            other.Tap("Friend.OnChallange");
            other.Tap("RoomSelection.OnPlay 0");
            Assert.True(SecondClient.WaitFor(() => Game.IsShown<ChallengeView>()));
            // The challenge must stay shown through 29 and close within 2 more, so it lapses on
            // its own between those bounds.
            Assert.False(Engine.RunUntil(() => !Game.IsShown<ChallengeView>(), 29));
            Assert.True(Engine.RunUntil(() => !Game.IsShown<ChallengeView>(), 2));
            other.Tap("FriendlyMatchView.OnBack");

            Game.Tap("Friend.OnChallange");
            Game.Tap("RoomSelection.OnPlay 0");
            Assert.True(Game.IsShown<FriendlyMatchView>());
            // Bea doesn't answer Ann's challenge, so within 31 it must read as rejected; Bea's
            // later accept must leave it rejected for the next 2.
            Assert.True(Engine.RunUntil(() => Game.Find<FriendlyMatchView>().textWaitingForOpponent.text == "Request Rejected...", 31));
            other.Tap("ChallengeView.OnAccept");
            Assert.False(SecondClient.WaitFor(() => Game.Find<FriendlyMatchView>().textWaitingForOpponent.text != "Request Rejected...", 2));
            Game.Tap("FriendlyMatchView.OnBack");
            Assert.True(Game.IsShown<FacebookFriendsView>());

            Game.Tap("FacebookFriendsView.ShowView");
            Game.Tap("Friend.OnChallange");
            Game.Tap("RoomSelection.OnPlay 0");
            SecondClient.WaitFor(() => false, 1);
            other.Tap("ChallengeView.OnDecline");
            Assert.True(SecondClient.WaitFor(() => Game.Find<FriendlyMatchView>().textWaitingForOpponent.text == "Request Rejected..."));

            Game.Tap("FriendlyMatchView.OnBack");
            Game.Tap("FacebookFriendsView.ShowView");
            Game.Tap("Friend.OnChallange");
            Game.Tap("RoomSelection.OnPlay 0");
            SecondClient.WaitFor(() => false, 1);
            other.Tap("ChallengeView.OnAccept");
            // Once accepted, the challenge starts an online friendly match with both players, and
            // Bea's row turns PLAYING.
            Assert.True(SecondClient.WaitFor(() => Match is OnlineGameMode && Match.players.Count == 2));
            Assert.Equal(MatchMode.FRIENDLY_MATCH, GameManager.Instance.matchMode);
            Assert.True(SecondClient.WaitFor(() => Row.data.status == (int)FriendStatus.PLAYING));

            // If Ann signs in again while Bea is still in the match, Bea must still show as
            // PLAYING and a challenge gets the busy message; once Bea's client is killed she reads
            // OFFLINE and the challenge reports as sent.
            Game.SignInWithFacebook(ann);
            Game.Tap("FacebookFriendsView.ShowView");
            Assert.True(SecondClient.WaitFor(() => Row.data.status == (int)FriendStatus.PLAYING, 5));
            Game.Tap("Friend.OnChallange");
            Assert.Equal("Player is currently playing!", UIManager.Instance.panelFacebookFriendView.popUpTextMessage.message.text);
            other.Kill();
            Assert.True(SecondClient.WaitFor(() => Row.data.status == (int)FriendStatus.OFFLINE));
            Game.Tap("Friend.OnChallange");
            Assert.Equal("Request sent!", UIManager.Instance.panelFacebookFriendView.popUpTextMessage.message.text);
        }

        [Fact]
        public void AFriendsStatisticsShowAndClose()
        {
            string[] ann = { "330001", "Ann", "330002" }, bea = { "330002", "Bea", "330001" };
            SignedInFriend(bea).Dispose();
            Game.SignInWithFacebook(ann);
            Game.Tap("FacebookFriendsView.ShowView");

            Game.Tap("Friend.OnShowState");

            FriendStatsticsView statistics = Game.Find<FriendStatsticsView>();
            Assert.True(Game.IsShown<FriendStatsticsView>());
            Assert.Equal("Bea", statistics.textFriendName.text);
            // Bea has played no online games, so the count reads 0.
            Assert.Equal("0", statistics.textVsOnlineGamePlayed.text);
            Game.Tap("FriendStatsticsView.OnClose");
            Assert.False(Game.IsShown<FriendStatsticsView>());
        }

        [Fact]
        public void APrivateRoomIsMetByItsCode()
        {
            using SecondClient other = new SecondClient();
            other.Tap("LoginView.OnGuest");
            other.Tap("SlingShotTutorial_Manager.PlayGame");
            Game.SignInAsGuest();
            Game.Tap("JoinRoomView.ShowView");
            // A three-digit code must be refused with the six-digit message.
            Game.Tap("JoinRoomView.inputRoomCode = 123");
            Game.Tap("JoinRoomView.OnJoin");
            Assert.Equal("Please Enter Valid 6 digit Code", Game.Find<MessageView>().textMsg.text);
            Game.Tap("JoinRoomView.OnBack");
            Assert.False(Game.IsShown<JoinRoomView>());

            other.Tap("PrivateRoomView.ShowView");
            other.Tap("PrivateRoomView.OnCreate");
            other.Tap("RoomSelection.OnPlay 1");
            // The created room's code is read from the other client's log as the six digits after
            // "data": on its create line; backing out then leaves that room without its creator.
            string left = other.Found("On Create Private Room.*\"data\":(\\d{6})");
            other.Tap("PrivateMatchView.OnBack");
            Game.Tap("JoinRoomView.ShowView");
            Game.Tap("JoinRoomView.inputRoomCode = " + left);
            Game.Tap("JoinRoomView.OnJoin");
            Game.Tap("JoinRoomView.OnYes");
            Assert.Equal("Opponent left the game. Please try again later", Game.Find<MessageView>().textMsg.text);
            Game.Tap("MessageView.OnOk");

            Game.Tap("PrivateRoomView.ShowView");
            Game.Tap("PrivateRoomView.OnCreate");
            Game.Tap("RoomSelection.OnPlay 1");
            PrivateMatchView room = Game.Find<PrivateMatchView>();
            Assert.True(room.backButton.interactable);
            // The code is shown with spaces, so they are removed before its six digits are
            // checked.
            Assert.True(SecondClient.WaitFor(() => room.textRoomCode.text.Replace(" ", "").Length == 6));
            string code = room.textRoomCode.text.Replace(" ", "");

            other.Tap("PrivateRoomView.ShowView");
            other.Tap("PrivateRoomView.OnJoin");
            other.Tap("JoinRoomView.inputRoomCode = " + code);
            // The field's value-changed handler is tapped after the code is set and before Join.
            other.Tap("JoinRoomView.OnValueChangedInputField");
            other.Tap("JoinRoomView.OnJoin");
            other.Tap("JoinRoomView.OnYes");

            // Either the opponent's guest name or an already started match is accepted, since the
            // match may begin before the name is seen.
            Assert.True(SecondClient.WaitFor(() => room.textOpponentName.text.StartsWith("Guest_") || Match is OnlineGameMode));
            Assert.True(SecondClient.WaitFor(() => Match is OnlineGameMode && Match.players.Count == 2));
            Assert.Equal(MatchMode.PRIVATE_ROOM, GameManager.Instance.matchMode);
        }
    }
}
