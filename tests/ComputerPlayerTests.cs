/*
 * Plays against the computer by sending named button taps through Game.Tap and advancing the
 * engine. The tests check the computer's turn, its aim error at each difficulty, matchmaking
 * against a generated opponent, and a room's difficulty weights. StartPractice signs in as a guest
 * and starts a practice match whose second player is the computer. PlayRound fires the human's
 * shot and runs the engine until the turn has passed to the computer and come back.
 */
using System.Linq;
using Tag.Carrom;
using UnityEngine;
using Xunit;

namespace Carrom.Tests
{
    public class ComputerPlayerTests
    {
        /// <summary>
        /// Read on each use, so it names whichever match is current, or null when none is running.
        /// </summary>
        private static BaseGameMode Match => GameManager.Instance.currentGameMode;

        private static AIPlayer StartPractice(string difficulty)
        {
            Game.SignInAsGuest();
            Game.Tap("ModeSelectionView.ShowView");
            Game.Tap("ModeSelectionView.OnPlayerWith" + difficulty + "AI");
            Game.Tap("ModeSelectionView.OnPracticePlayClick");
            return (AIPlayer)Match.players[1];
        }

        /// <summary>The human shoots; the computer plays its turn until the turn comes back.</summary>
        private static void PlayRound()
        {
            Match.players[0].actionHandler.strikerAimAction.OnShoot(0.3f);
            // RunUntil's results are asserted, so a turn that doesn't hand over within 5, and then
            // within 30, fails the test.
            Assert.True(Engine.RunUntil(() => Match.currentPlayer == Match.players[1], 5));
            Assert.True(Engine.RunUntil(() => Match.currentPlayer == Match.players[0], 30));
        }

        /// <summary>How far the computer's aim missed its shot: at least 15 degrees aiming confused, at most 8 otherwise.</summary>
        private static float AimError(AIPlayer computer)
        {
            // DeltaAngle takes the shortest way round, so angles of 350 and 10 give an error of
            // 20, not 340.
            return Mathf.Abs(Mathf.DeltaAngle(computer.striker.trajectory.angle, ((AIStrikerAimAction)computer.actionHandler.strikerAimAction).aiShot.angle));
        }

        [Fact]
        public void OnItsTurnTheComputerFindsAShotAimsItAndShoots()
        {
            AIPlayer computer = StartPractice("Hard");
            Assert.Equal(PlayerType.AI, computer.type);
            Assert.Equal("Computer", computer.profile.playerName);

            PlayRound();

            AIShot shot = ((AIStrikerAimAction)computer.actionHandler.strikerAimAction).aiShot;
            Assert.Contains(shot, computer.aimBot.aiShots);
            Assert.Equal(computer.team.coinType, shot.coin.type);
            Assert.True(computer.striker.lastForce.magnitude > 0);

            PlayerTeam mine = Match.players[0].team;
            // The rest of the game is finished by hand: the KING coin is pocketed, then one white
            // coin per pass, each followed by a 0.5 human shot; the white count is read once
            // before the loop, so the loop runs exactly that many passes.
            Game.Tap("Hole.OnTriggerEnter Coin KING");
            for (int whites = Tag.Carrom.Carrom.Instance.GetCoinsOnBoard().Count(c => c.type == CoinType.WHITE); whites > 0; whites--)
            {
                Game.Tap("Hole.OnTriggerEnter Coin WHITE");
                Game.Tap("StrikerAimAction.OnShoot 0.5");
            }
            Assert.Same(mine, GameManager.Instance.currentCarromGame.winnerTeam);
            Assert.True(Game.IsShown<MainView>());
        }

        [Fact]
        public void TheDifficultyDecidesHowOftenTheComputerAimsConfused()
        {
            AIPlayer computer = StartPractice("Hard");
            Assert.Equal("hard", GameManager.Instance.offlineAIGameMode.GetDifficultyString());
            for (int i = 0; i < 3; i++)
            {
                PlayRound();
                Assert.True(AimError(computer) <= 8);
            }

            computer = StartPractice("Easy");
            Assert.Equal("easy", GameManager.Instance.offlineAIGameMode.GetDifficultyString());
            // Seeding makes the Easy run repeatable; up to 6 rounds may pass before a shot with an
            // error of 15 or more is seen.
            Random.InitState(7);
            bool confused = false;
            for (int i = 0; i < 6 && !confused; i++)
            {
                PlayRound();
                confused = AimError(computer) >= 15;
            }
            Assert.True(confused);
        }

        [Fact]
        public void MatchmakingFindsAStandInOpponentForTheRoomUnlessCancelledOrOffline()
        {
            Game.SignInAsGuest();
            GameManager.Instance.roomDetail = RoomManager.Instance.rooms[6];
            Game.Tap("FakeFindingOpponentView.ShowView");
            Assert.False(Game.IsShown<NoAdsAvailableView>());
            Assert.True(Engine.RunUntil(() => Match != null && Match.players.Count == 2, 20));

            FakeName names = DataManager.Instance.fakeNameMale;
            string opponent = Match.players[1].profile.playerName;
            Assert.Contains(opponent, names.names.Concat(DataManager.Instance.fakeNameFemale.names));
            Assert.Equal(OfflineAIGameModeType.FAKE_ONLINE, GameManager.Instance.offlineAIGameMode.offlineAIGameModeType);
            Assert.Equal(BehaviourProfileMode.HARD, GameManager.Instance.offlineAIGameMode.behaviourProfileMode);

            Game.SignInAsGuest();
            // Set only around the show and cancel taps and cleared in finally, even if a tap
            // throws, so nothing after it runs with the variable set.
            System.Environment.SetEnvironmentVariable("CARROM_WAIT", "1");
            try
            {
                Game.Tap("FakeFindingOpponentView.ShowView");
                Game.Tap("FakeFindingOpponentView.OnCancle");
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("CARROM_WAIT", null);
            }
            Engine.RunUntilIdle(10);
            Assert.False(Game.IsShown<FakeFindingOpponentView>());
            Assert.Null(Match);

            // Points the API client at an address the test expects to fail, so the view must show
            // its no-internet panel.
            Game.Find<APIManager>().serverUrl = "http://127.0.0.1:1/";
            Game.Tap("FakeFindingOpponentView.ShowView");
            Assert.True(Game.Find<FakeFindingOpponentView>().panelNoInternet.activeSelf);
        }

        [Fact]
        public void ARoomsWeightsPickTheComputersDifficulty()
        {
            Game.SignInAsGuest();
            RoomManager rooms = RoomManager.Instance;

            GameManager.Instance.roomDetail = rooms.rooms[0];
            // 200 draws let both EASY and MEDIUM appear and be compared for room 0, which must
            // never give HARD; room 6 is then checked with a single draw.
            var picked = Enumerable.Range(0, 200).Select(_ => rooms.GetBehaviourProfileModeOfAIAccordingToAI()).ToList();
            Assert.Contains(BehaviourProfileMode.EASY, picked);
            Assert.Contains(BehaviourProfileMode.MEDIUM, picked);
            Assert.DoesNotContain(BehaviourProfileMode.HARD, picked);
            Assert.True(picked.Count(m => m == BehaviourProfileMode.EASY) > picked.Count(m => m == BehaviourProfileMode.MEDIUM));

            GameManager.Instance.roomDetail = rooms.rooms[6];
            Assert.Equal(BehaviourProfileMode.HARD, rooms.GetBehaviourProfileModeOfAIAccordingToAI());
        }
    }
}
