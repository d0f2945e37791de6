/*
 * Holds one side of a carrom match as an asset: its players, coin colour, owned coins, dues and
 * score, plus the rules that decide a win or a loss. Init binds the team to its view and colour,
 * then lets the view initialise from the team. IsWin and IsLoose both compare GetCoinCount with
 * GameManager's coinCount, so any change to coins, dueCounter or isKingCoverDoneByTeam feeds
 * straight into those results.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom {
    [CreateAssetMenu(fileName = "Player Team", menuName = "Carrom/Player Team")]
    public class PlayerTeam : ScriptableObject {
        public List<BasePlayer> players = new List<BasePlayer>(); //players in this team

        public CoinType coinType; //black or white
        public List<Coin> coins = new List<Coin>(); //the coins that belong to thsi team
        public bool isOurCoinPocketedOnce;
        /// <summary>
        /// While this is positive, GetCoinCount reports its negation instead of counting coins.
        /// </summary>
        public int dueCounter;
        public bool isKingCoverDoneByTeam;
        public PlayerTeamView view;
        public int score = 0;

        public void AddPlayer(BasePlayer player) {
            players.Add(player);
        }

        public void Init(PlayerTeamView view, CoinType coinType) {
            this.view = view;
            this.coinType = coinType;
            view.Init(this);
        }

        /// <summary>
        /// On the team's own turn, the full count wins only if the king cover is done; on the other
        /// side's turn, the count alone is enough.
        /// </summary>
        public bool IsWin(bool isKingCoverDone, bool isOurTurn) {
            if (isOurTurn) {
                if (isKingCoverDone && GetCoinCount() == GameManager.Instance.coinCount) {
                    return true;
                }
            } else {
                if (GetCoinCount() == GameManager.Instance.coinCount) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A loss needs our turn, no king cover and the full count; for these same inputs IsWin
        /// returns false. The "ignore_king" event is logged with the game mode string.
        /// </summary>
        public bool IsLoose(bool isKingCoverDone, bool isOurTurn) {
            if (isOurTurn && !isKingCoverDone) {
                if (GetCoinCount() == GameManager.Instance.coinCount) {
                    NORRERIA.instance.LogEvent("ignore_king", GetStringGame());
                    return true;
                }
            }
            return false;
        }

        private string GetStringGame() {
            if (GameManager.Instance.IsOnlineGame()) {
                return "online";
            } else if (GameManager.Instance.currentGameMode.gameMode == GameMode.OFFLINE_AI) {
                return "offline_ai";
            } 
            return "offline";
        }

        /// <summary>
        /// Dues take priority: a dueCounter of 2 returns -2 whatever the coins. Otherwise, with the
        /// king cover flag set, one coin is left out, so 10 coins give 9.
        /// </summary>
        public int GetCoinCount() {
            if (dueCounter > 0) return -dueCounter;

            if (isKingCoverDoneByTeam) {
                return coins.Count - 1;
            }
            return coins.Count;
        }

        public int GetIndexOfPlayerInTeam(BasePlayer p) {
            return players.IndexOf(p);
        }
    }
}
