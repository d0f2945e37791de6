using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// A way of playing a game (offline, against the computer, online): who sits at the board
    /// and whose turn it is. A mode that controls the view picks the screen shown when the UI
    /// scene comes back.
    /// </summary>
    public class BaseGameMode
    {
        public GameMode gameMode;
        public bool isViewControlByMe;

        public List<PlayerTeam> teams = new List<PlayerTeam>();
        public List<BasePlayer> players = new List<BasePlayer>();
        public BasePlayer currentPlayer;
        /// <summary>The team of the player on this device.</summary>
        public PlayerTeam myTeam;

        public virtual void ControlView()
        {
        }

        /// <summary>
        /// Two teams, white and black, and two or four players seated round the board, partners
        /// facing each other.
        /// </summary>
        public void CreatePlayers()
        {
            bool isTwoVsTwo = GameManager.Instance.gameType == GameType.TwoVsTwo;
            GameplayView gameplayView = GameplayUIManager.Instance.gameplayView;
            PlayerTeamView[] views = isTwoVsTwo ? gameplayView.playerTeamViews2v2 : gameplayView.playerTeamViews1v1;
            teams.Clear();
            players.Clear();
            for (int i = 0; i < 2; i++)
            {
                PlayerTeam team = ScriptableObject.CreateInstance<PlayerTeam>();
                team.Init(views[i], i == 0 ? CoinType.WHITE : CoinType.BLACK);
                teams.Add(team);
            }
            int count = isTwoVsTwo ? 4 : 2;
            for (int i = 0; i < count; i++)
            {
                BasePlayer player = GeneratePlayer(i);
                player.Init(Carrom.Instance.sides[isTwoVsTwo ? i : i * 2], i, teams[i % 2], GetProfile(i));
                players.Add(player);
            }
            myTeam = players[GetLocalSeat()].team;
        }

        public void StartTurn(BasePlayer player, bool isFirstTurn = false)
        {
            currentPlayer = player;
            player.TurnStart(isFirstTurn);
        }

        public BasePlayer GetNextPlayer(BasePlayer player)
        {
            return players[(players.IndexOf(player) + 1) % players.Count];
        }

        public PlayerTeam GetOpponentTeam(PlayerTeam team)
        {
            return teams.Find(t => t != team);
        }

        public virtual void OnGameStart(CarromGame carromGame)
        {
        }

        public virtual void OnGameOver(CarromGame carromGame, PlayerTeam winner)
        {
        }

        protected virtual BasePlayer GeneratePlayer(int index)
        {
            return PlayerManager.Instance.GeneratePlayer(GetPlayerType(index));
        }

        /// <summary>The seat of the player on this device.</summary>
        protected virtual int GetLocalSeat()
        {
            return 0;
        }

        protected virtual PlayerType GetPlayerType(int index)
        {
            return PlayerType.OFFLINE;
        }

        protected virtual PlayerProfile GetProfile(int index)
        {
            return PlayerManager.Instance.playerProfilesForOffline[index];
        }
    }
}
