/*
 * Plays offline carrom matches on one device, starting from a fresh guest sign-in. Covered are
 * seating, turn passing, pocketing rules for coins, the striker and the king, the point-based
 * two-versus-two picker, winning, the board's sprite setter and leaving the pickers. Shots are
 * made by calling the current player's striker aim action directly. Pocketing is simulated by
 * reporting colliders to the first hole's trigger before the board settles. Results are read from
 * GameManager's current game mode, its players and teams, and from Carrom.Instance's board.
 */
using System.Linq;
using Tag.Carrom;
using UnityEngine;
using Xunit;

namespace Carrom.Tests
{
    public class OfflineMatchTests
    {
        /// <summary>
        /// Read on every use, so it reflects whatever mode GameManager holds after each start.
        /// </summary>
        private static BaseGameMode Match => GameManager.Instance.currentGameMode;

        /// <summary>
        /// The first name is sent as the text after " = " into the first name field. The second
        /// field is left untouched, which the seating test expects to give "Player 2".
        /// </summary>
        private static void StartLocal1v1(string firstName = "")
        {
            Game.SignInAsGuest();
            Game.Tap("ModeSelectionView.ShowView");
            Game.Tap("ModeSelectionView.OnLocal1v1Click");
            Game.Tap("ModeSelectionView.inputFieldPlayersName[0] = " + firstName);
            Game.Tap("ModeSelectionView.OnLocal1v1PlayClick");
        }

        /// <summary>
        /// Returns the first piece of that type still on the board. First throws if none is left.
        /// </summary>
        private static Coin OnBoard(CoinType type) => Tag.Carrom.Carrom.Instance.GetCoinsOnBoard().First(c => c.type == type);

        /// <summary>The current player shoots; the pockets report these pieces while they move, then they rest.</summary>
        private static void Shoot(params Component[] pocketed)
        {
            // A fixed force of 0.5. The pieces are reported to hole 0 after the shot starts, so
            // they count as pocketed during it. RunUntilIdle, bounded by 3, lets the board settle
            // so the turn outcome is decided before the caller asserts.
            Match.currentPlayer.actionHandler.strikerAimAction.OnShoot(0.5f);
            Hole hole = Tag.Carrom.Carrom.Instance.holes[0];
            foreach (Component piece in pocketed)
                hole.OnTriggerEnter(piece.GetComponent<Collider>());
            Engine.RunUntilIdle(3);
        }

        [Fact]
        public void ALocalGameSeatsTwoNamedPlayersAndATurnPassesWhenItsTimeRunsOut()
        {
            StartLocal1v1("Ann");

            Assert.Equal(2, Match.players.Count);
            Assert.All(Match.players, p => Assert.IsType<OfflinePlayer>(p));
            Assert.Equal(new[] { "Ann", "Player 2" }, Match.players.Select(p => p.profile.playerName));
            Assert.Same(Match.players[0], Match.currentPlayer);
            // 19 pieces must be on the board at the start.
            Assert.Equal(19, Tag.Carrom.Carrom.Instance.GetCoinsOnBoard().Count);

            Shoot();
            // After the empty shot, the turn goes to the second player. The test then waits, up to
            // 40, for that turn to end by itself, which must return the turn to the first player.
            Engine.RunUntil(() => Match.currentPlayer != Match.players[1], 40);

            Assert.Same(Match.players[0], Match.currentPlayer);
            Assert.False(Match.players[1].isMyTurn);
        }

        [Fact]
        public void AnOwnCoinKeepsTheTurnAndAnEmptyShotPassesIt()
        {
            StartLocal1v1();
            BasePlayer first = Match.players[0];
            // Aim 15 must set the trajectory angle to exactly 15.
            Game.Tap("StrikerAimAction.Aim 15");
            Assert.Equal(15, first.striker.trajectory.angle);

            // The white coin is reported to the pocket before the shot is fired, and the test
            // expects it to count for that shot. So the first team holds one coin and keeps the
            // turn.
            Game.Tap("Hole.OnTriggerEnter Coin WHITE");
            Game.Tap("StrikerAimAction.OnShoot 0.5");
            Assert.Same(first, Match.currentPlayer);
            Assert.Single(first.team.coins);
            Assert.True(first.striker.lastForce.magnitude > 0);

            // A shot with nothing pocketed passes the turn to the second player.
            Game.Tap("StrikerAimAction.OnShoot 0.3");
            Assert.Same(Match.players[1], Match.currentPlayer);
        }

        [Fact]
        public void PocketingTheStrikerGivesBackACoinOrOwesOneThatTheNextPocketPays()
        {
            StartLocal1v1();
            BasePlayer first = Match.players[0];
            PlayerTeam team = first.team;

            // Pocketing the striker with no coin to give back leaves the team owing one: due count
            // 1 and coin count -1.
            Game.Tap("Hole.OnTriggerEnter Striker");
            Game.Tap("StrikerAimAction.OnShoot 0.5");
            Assert.Equal(1, team.dueCounter);
            Assert.Equal(-1, team.GetCoinCount());

            // The second player pockets its own striker, and the turn must come back to the first
            // player. The first player's next white then pays the debt, so the team keeps no coin
            // and that white is active on the board again.
            Shoot(Match.players[1].striker);
            Coin white = OnBoard(CoinType.WHITE);
            Shoot(white);
            Assert.Equal(0, team.dueCounter);
            Assert.Empty(team.coins);
            Assert.True(white.gameObject.activeSelf);

            // A white pocketed next is taken back when the first player's striker is pocketed,
            // leaving no coins and no debt.
            Shoot(OnBoard(CoinType.WHITE));
            Shoot(first.striker);
            Assert.Empty(team.coins);
            Assert.Equal(0, team.dueCounter);
        }

        [Fact]
        public void TheKingIsCoveredByTheNextOwnCoinOrGoesBack()
        {
            StartLocal1v1();
            BasePlayer first = Match.players[0];
            Coin king = OnBoard(CoinType.KING);

            // Pocketing the king alone sets isCoveringQueen and keeps the turn.
            Shoot(king);
            Assert.True(first.isCoveringQueen);
            Assert.Same(first, Match.currentPlayer);
            // An empty follow-up shot fails the cover: the king returns to the board and not to
            // the team.
            Shoot();
            Assert.True(king.gameObject.activeSelf);
            Assert.DoesNotContain(king, first.team.coins);

            // This empty shot is the second player's and passes the turn back. The king and a
            // white pocketed together then complete the cover, and GetCoinCount is expected to be
            // 1.
            Shoot();
            Shoot(king, OnBoard(CoinType.WHITE));
            Assert.True(first.team.isKingCoverDoneByTeam);
            Assert.Equal(1, first.team.GetCoinCount());
        }

        [Fact]
        public void TheOfflinePickerStartsAPointBasedTwoVsTwoGameWithTheNamesTyped()
        {
            // The first sign-in checks the default 1v1 naming. The second sign-in boots again, so
            // the 2v2 game starts with a game count of 1.
            Game.SignInAsGuest();
            Game.Tap("OfflineModeSelectionView.ShowView");
            Game.Tap("OfflineModeSelectionView.inputFieldPlayerNames1v1[0] = Di");
            Game.Tap("OfflineModeSelectionView.OnPlay");
            Assert.Equal(new[] { "Di", "Player 2" }, Match.players.Select(p => p.profile.playerName));

            Game.SignInAsGuest();
            Game.Tap("OfflineModeSelectionView.ShowView");
            Game.Tap("OfflineModeSelectionView.OnPointBased");
            Game.Tap("OfflineModeViewFx.OnOfflinePlay2V2");
            // Seat 2 is the first seat's partner, as the shared-team check below requires.
            Game.Tap("OfflineModeSelectionView.inputFieldPlayerNames2v2[2] = Cy");

            Game.Tap("OfflineModeSelectionView.OnPlay");

            Assert.Same(GameManager.Instance.pointBasedCarromGame, GameManager.Instance.currentCarromGame);
            Assert.Equal(1, DataManager.Instance.playerData.userData.statistics.offlineGamesStatistics.GetData(CarromGame.POINT_BASED).gamePlayed);
            Assert.Equal(4, Match.players.Count);
            Assert.Equal("Cy", Match.players[2].profile.playerName);
            Assert.Same(Match.players[0].team, Match.players[2].team);
            // Black and the king pocketed in one shot must give the first pair 60 points.
            Shoot(OnBoard(CoinType.BLACK), OnBoard(CoinType.KING));
            Assert.Equal(60, Match.players[0].team.score);
        }

        [Fact]
        public void WinningEndsTheGameCountsItAndReturnsToTheMenus()
        {
            StartLocal1v1();
            bool over = false;
            // Set by the game-over event, so the test can check that the event fired during the
            // final shot.
            EventManager.onGameOver += () => over = true;
            PlayerTeam team = Match.players[0].team;
            Assert.Equal(1, DataManager.Instance.playerData.userData.statistics.offlineGamesStatistics.GetData(CarromGame.BLACK_AND_WHITE).gamePlayed);
            Shoot(OnBoard(CoinType.KING), OnBoard(CoinType.WHITE));
            // King and a white go first to cover the king, then every white but one is pocketed in
            // its own shot. ToList copies the pieces first, because each shot changes what
            // GetCoinsOnBoard returns.
            foreach (Coin white in Tag.Carrom.Carrom.Instance.GetCoinsOnBoard().Where(c => c.type == CoinType.WHITE).Skip(1).ToList())
                Shoot(white);

            // The last white ends the game. It must fire onGameOver, name the first team as winner
            // and, once idle, show MainView again.
            Shoot(OnBoard(CoinType.WHITE));

            Assert.True(over);
            Assert.Same(team, GameManager.Instance.currentCarromGame.winnerTeam);
            Engine.RunUntilIdle(5);
            Assert.True(Game.IsShown<MainView>());
        }

        [Fact]
        public void TheBoardsSpriteSetterSetsEveryCoinsSpritesColourAndMaterial()
        {
            StartLocal1v1();
            SpriteSetter setter = Game.Find<SpriteSetter>();
            Game.Tap("SpriteSetter.SetSprites");
            Game.Tap("SpriteSetter.SetSpritesColors");
            Game.Tap("SpriteSetter.SetMaterialsOfCoins");

            // Two renderer references are expected per coin, all given the setter's sprite and
            // colour. Each coin's 3D visual must hold the setter's material instance.
            Assert.Equal(2 * Tag.Carrom.Carrom.Instance.allCoins.Count, setter.coinSpriteRendererReferences.Count);
            Assert.All(setter.coinSpriteRendererReferences, r => Assert.True(r.sprite == setter.spriteToSet && r.color == setter.colorToSet));
            Assert.All(Tag.Carrom.Carrom.Instance.allCoins, c => Assert.Same(setter.materialToSet, c.GetComponent<FreezeRotationActivator>().goVisual3D.GetComponent<MeshRenderer>().material));
        }

        [Fact]
        public void LeavingAPickerReturnsToTheMainView()
        {
            Game.SignInAsGuest();
            Game.Tap("ModeSelectionView.ShowView");
            // Both close buttons must hide their picker and show MainView.
            Game.Tap("ModeSelectionView.OnPanelClose");
            Assert.False(Game.IsShown<ModeSelectionView>());
            Assert.True(Game.IsShown<MainView>());

            Game.Tap("OfflineModeSelectionView.ShowView");
            Game.Tap("OfflineModeSelectionView.OnBack");
            Assert.False(Game.IsShown<OfflineModeSelectionView>());
            Assert.True(Game.IsShown<MainView>());
        }
    }
}
