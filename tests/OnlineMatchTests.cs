/*
 * Plays online matches over Photon between this game and a SecondClient signed in separately as
 * another guest, plus one room-selection check that needs no second client. Tests tap on both
 * sides, wait on state with SecondClient.WaitFor, and read the local player as the one whose
 * photonView is owned here. Each SecondClient is disposed by a using declaration when its test
 * returns. Coin, statistics and winner checks read this side's DataManager and GameManager.
 */
using System.Linq;
using Photon.Pun;
using Tag.Carrom;
using UnityEngine;
using Xunit;

namespace Carrom.Tests
{
    public class OnlineMatchTests
    {
        private static BaseGameMode Match => GameManager.Instance.currentGameMode;

        /// <summary>
        /// The local player is the one whose PhotonView IsMine. The cast throws if a player in the
        /// match is not a PunOnlinePlayer.
        /// </summary>
        private static PunOnlinePlayer Me => (PunOnlinePlayer)Match.players.First(p => ((PunOnlinePlayer)p).photonView.IsMine);

        private static SecondClient SignedInSecondClient()
        {
            // Taps on the other client go through its own Tap, not Game.Tap.
            var other = new SecondClient();
            other.Tap("LoginView.OnGuest");
            other.Tap("SlingShotTutorial_Manager.PlayGame");
            return other;
        }

        /// <summary>Both sides are in the match: a player holds the turn here, and the other, who plays first, has its turn.</summary>
        private static void WaitForMatch(SecondClient other)
        {
            // Besides the mode and turn state here, it waits until the other client has printed
            // "Vibrate", which the tests use as the sign that the other side has reached its turn.
            Assert.True(SecondClient.WaitFor(() => Match is OnlineGameMode && Match.currentPlayer != null && Match.currentPlayer.isMyTurn && other.Printed("Vibrate")));
        }

        /// <summary>This side shoots; the pockets report these pieces while they move.</summary>
        private static void Shoot(params Coin[] pocketed)
        {
            // Same force as the offline helper. The wait ends once the striker has left the power
            // action and either the turn is back here or the game is over.
            Me.actionHandler.strikerAimAction.OnShoot(0.5f);
            foreach (Coin coin in pocketed)
                Tag.Carrom.Carrom.Instance.holes[0].OnTriggerEnter(coin.GetComponent<Collider>());
            Assert.True(SecondClient.WaitFor(() => Me.actionHandler.currentAction != Me.actionHandler.strikerPowerAction
                && (Match.currentPlayer.isMyTurn || GameManager.Instance.currentCarromGame.isGameOver)));
        }

        [Fact]
        public void TwoPlayersPlayARandomMatchForARoomAndTheWinnerGetsThePrize()
        {
            using SecondClient other = SignedInSecondClient();
            other.Tap("RoomSelection.ShowView");
            // The other client asks for room 0 first, so this side's request for the same room can
            // pair with it.
            other.Tap("RoomSelection.OnPlay 0");
            Game.SignInAsGuest();
            int coins = DataManager.Instance.playerData.coins;
            RoomDataModel room = RoomManager.Instance.rooms[0];
            Game.Tap("RoomSelection.ShowView");
            Game.Tap("RoomSelection.OnPlay 0");
            WaitForMatch(other);

            // Entry coins are taken on joining, and the opponent holds the first turn.
            Assert.Equal(coins - room.entryCoins, DataManager.Instance.playerData.coins);
            PunOnlinePlayer opponent = (PunOnlinePlayer)Match.players.First(p => p != Me);
            Assert.Same(opponent, Match.currentPlayer);
            // The other side shoots with 0.8. The wait confirms the turn came here, and the force
            // check shows the shot reached this side.
            other.Tap("PunStrikerAimAction.OnShoot 0.8");
            Assert.True(SecondClient.WaitFor(() => Match.currentPlayer == Me));
            Assert.True(opponent.striker.lastForce.magnitude > 0);

            // Letting the timer expire here must hand the turn to the opponent.
            Me.OnTimeOver();
            Assert.True(SecondClient.WaitFor(() => Match.currentPlayer == opponent));
            // Emoji 3 sent by the other side must play EmojiWow here.
            other.Tap("PunOnlinePlayer.ShowEmoji 3");
            Assert.True(SecondClient.WaitFor(() => AudioController.IsPlaying("EmojiWow")));
            other.Tap("PunStrikerAimAction.OnShoot 0.3");
            Assert.True(SecondClient.WaitFor(() => Match.currentPlayer == Me));

            CoinType mine = Me.team.coinType;
            // King plus an own coin covers the king. The loop then pockets own coins one per shot,
            // re-reading the board each time, until none are left and the game ends.
            Shoot(Tag.Carrom.Carrom.Instance.GetCoinsOnBoard().First(c => c.type == CoinType.KING), Tag.Carrom.Carrom.Instance.GetCoinsOnBoard().First(c => c.type == mine));
            while (Tag.Carrom.Carrom.Instance.GetCoinsOnBoard().Any(c => c.type == mine))
                Shoot(Tag.Carrom.Carrom.Instance.GetCoinsOnBoard().First(c => c.type == mine));

            Assert.Same(Match.myTeam, GameManager.Instance.currentCarromGame.winnerTeam);
            // Winning adds the room's winCoins on top of the earlier entry charge and counts one
            // online win.
            Assert.Equal(coins - room.entryCoins + room.winCoins, DataManager.Instance.playerData.coins);
            OnlineGamesStatisticsData statistics = DataManager.Instance.playerData.userData.statistics.onlineGamesStatistics.GetData(CarromGame.BLACK_AND_WHITE);
            Assert.Equal(1, statistics.gameWon);
            Assert.True(SecondClient.WaitFor(() => Game.IsShown<MainView>()));
        }
    

        [Fact]
        public void WifiNeedsTenCoinsAGameToJoinAndThenPlaysTheHostAgainstTheJoiner()
        {
            using SecondClient other = SignedInSecondClient();
            Game.SignInAsGuest();
            int coins = DataManager.Instance.playerData.coins;
            // Nine coins are too few to host. The original count is put back before joining.
            DataManager.Instance.playerData.coins = 9;
            Game.Tap("WifiHostOrJoinView.OnHost");
            Assert.Equal("Not Enough Coin.", Game.Find<MessageView>().textMsg.text);
            DataManager.Instance.playerData.coins = coins;

            Game.Tap("WifiHostOrJoinView.OnJoin");
            // Joining with no host must fail with "No match found" and close the finding view.
            Assert.True(SecondClient.WaitFor(() => Game.Find<MessageView>().textMsg.text == "No match found"));
            Assert.False(Game.IsShown<FindingOppoentView>());

            other.Tap("WifiHostOrJoinView.OnHost");
            Game.Tap("WifiHostOrJoinView.OnJoin");
            WaitForMatch(other);
            Assert.StartsWith("Guest_", NetworkManager.Instance.GetOpponentPlayerData().playerName);
            // The coin count is expected to be unchanged once a WiFi match has started.
            Assert.Equal(coins, DataManager.Instance.playerData.coins);
            other.Tap("PunStrikerAimAction.OnShoot 0.5");
            Assert.True(SecondClient.WaitFor(() => Match.currentPlayer == Me));
            Game.Tap("PunStrikerAimAction.OnShoot 0.5");
            // Each 0.5 shot here must pass the turn to the other side.
            Assert.True(SecondClient.WaitFor(() => Match.currentPlayer != Me));
        }

        [Fact]
        public void BackingOutWhileFindingLeavesTheRoom()
        {
            Game.SignInAsGuest();
            Game.Tap("RoomSelection.ShowView");
            Scroller picker = Game.Find<RoomSelection>().scroller;
            // The test expects the scroll rect to be disabled after a move and enabled again by
            // hiding and showing the view.
            picker.MoveRight();
            Assert.False(picker.scrollRect.enabled);
            Game.Tap("RoomSelection.HideView");
            Game.Tap("RoomSelection.ShowView");
            Assert.True(picker.scrollRect.enabled);
            Game.Tap("RoomSelection.OnPlay 1");
            // OnPlay 1 enters a Photon room right away. Backing out of the finding view must leave
            // that room within 5.
            Assert.NotNull(PhotonNetwork.CurrentRoom);

            Game.Tap("FindingOppoentView.OnBack");

            Assert.True(SecondClient.WaitFor(() => PhotonNetwork.CurrentRoom == null, 5));
            Assert.False(Game.IsShown<FindingOppoentView>());
        }

        [Fact]
        public void WhenTheOpponentStopsAnsweringTheWaitingPopupShowsAndTheMatchEndsForTheOneLeft()
        {
            using SecondClient other = SignedInSecondClient();
            other.Tap("RoomSelection.ShowView");
            other.Tap("RoomSelection.OnPlay 2");
            Game.SignInAsGuest();
            Game.Tap("RoomSelection.ShowView");
            Game.Tap("RoomSelection.OnPlay 2");
            WaitForMatch(other);

            // Freezing the other client stops its answers. The waiting popup must appear, and then
            // the match must end with this side's team as winner, each within 10.
            other.Freeze();

            PopUpAnimation waiting = GameplayUIManager.Instance.gameplayView.goWaitingForPlayer;
            Assert.True(SecondClient.WaitFor(() => waiting.gameObject.activeSelf, 10));
            Assert.True(SecondClient.WaitFor(() => GameManager.Instance.currentCarromGame.isGameOver, 10));
            Assert.Same(Match.myTeam, GameManager.Instance.currentCarromGame.winnerTeam);
        }
    }
}
