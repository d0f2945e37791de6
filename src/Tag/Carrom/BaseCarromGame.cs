using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The rules of a carrom game (black and white, or point based). When the board is ready it
    /// seats the players and starts the first turn; it keeps what was pocketed during a turn, and
    /// once the pieces rest it settles the turn, then either ends the game or starts the next
    /// turn: the same player's after a good pocket, else the next player's.
    /// </summary>
    public abstract class BaseCarromGame : MonoBehaviour
    {
        public CarromGame carromGame;
        /// <summary>Seconds the finished board stays before the menus come back.</summary>
        public float gameOverDelay = 2f;

        [System.NonSerialized]
        public List<Coin> pocketedCoins = new List<Coin>();
        public bool isStrikerPocketed;
        public bool isGameOver;
        [System.NonSerialized]
        public PlayerTeam winnerTeam;

        public void StartGame()
        {
            isGameOver = false;
            winnerTeam = null;
            BaseGameMode gameMode = GameManager.Instance.currentGameMode;
            gameMode.CreatePlayers();
            gameMode.OnGameStart(carromGame);
            EventManager.RaiseOnGameStart();
            gameMode.StartTurn(gameMode.players[0], true);
        }

        public virtual void OnTurnStart()
        {
            pocketedCoins.Clear();
            isStrikerPocketed = false;
        }

        public virtual void OnTurnEnd()
        {
        }

        public void OnCoinPocketed(Coin coin)
        {
            if (!pocketedCoins.Contains(coin))
                pocketedCoins.Add(coin);
        }

        public void OnStrikerPocketed()
        {
            isStrikerPocketed = true;
        }

        public virtual void StartNextTurn()
        {
            if (isGameOver)
                return;
            BaseGameMode gameMode = GameManager.Instance.currentGameMode;
            BasePlayer player = gameMode.currentPlayer;
            bool keepTurn = SettleTurn(player);
            PlayerTeam winner = GetWinner(player);
            if (winner != null)
            {
                EndGame(winner);
                return;
            }
            gameMode.StartTurn(keepTurn ? player : gameMode.GetNextPlayer(player));
        }

        /// <summary>Applies the turn's pockets to the teams; true when the player plays again.</summary>
        protected abstract bool SettleTurn(BasePlayer player);

        /// <summary>The team that has won after this player's turn, or null while the game goes on.</summary>
        protected abstract PlayerTeam GetWinner(BasePlayer player);

        /// <summary>A foul: the team gives back a piece it holds, or owes one to pay from its next pocket.</summary>
        protected void PayFoul(BasePlayer player, bool isPointBased)
        {
            int held = player.team.coins.Count;
            if (isPointBased)
                player.DuePointBased();
            else
                player.Due();
            if (player.team.coins.Count == held)
                player.team.dueCounter++;
        }

        public void EndGame(PlayerTeam winner)
        {
            if (!isGameOver)
                StartCoroutine(DoEndGame(winner));
        }

        private IEnumerator DoEndGame(PlayerTeam winner)
        {
            isGameOver = true;
            winnerTeam = winner;
            GameManager.Instance.currentGameMode.OnGameOver(carromGame, winner);
            EventManager.RaiseOnGameOver();
            yield return new WaitForSeconds(gameOverDelay);
            GameManager.Instance.LoadUIScene();
        }
    }
}
