/*
 * Holds a player's side, team, profile, striker and action handler, and runs its turn cycle. Init
 * creates or receives a striker and then initializes the side and action handler with this player.
 * TurnStart shows the striker with the aim action as its callback and starts a countdown coroutine
 * that calls OnTimeOver, which subclasses override for network play. TurnOver switches the handler
 * to its null action and hides the striker. Pocketed coins go to the team, or back to the board
 * through Carrom.AddCoin while the team owes coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    public class BasePlayer : MonoBehaviour
    {
        public int index;

        public PlayerType type;
        public PlayerSide side;
        public bool isMyTurn;
        public Striker striker;
        public ActionHandler actionHandler;
        public bool isCoveringQueen;
        public PlayerTeam team;
        public PlayerProfile profile;
        public bool isSkipOpponentTurn;
        /// <summary>
        /// Both counters start at 0 in Init and each rises by one on every TurnStart.
        /// </summary>
        public int strikerTurnCounter;
        public int turnCounter;

        private bool isTimerPaused;
        private Coroutine coroutineTimer;

        #region Universal Methdods
        private const bool DO_SHOW_ROTATE_COIN = false;
        private bool isFirstTurn;

        public virtual void Init(PlayerSide side, int index, PlayerTeam team, PlayerProfile profile)
        {
            striker = Instantiate(PlayerManager.Instance.prefabStriker);
            this.side = side;
            this.index = index;
            this.team = team;
            this.profile = profile;
            // Striker details are looked up by the profile's strikerIndex.
            striker.Init(this, DataManager.Instance.GetStrikerDetatils(profile.strikerIndex));

            if (GameManager.Instance.GET_SLING_SHOT())
                striker.playerAim = PlayerAim.SLINGSHOT;
            else
                striker.playerAim = PlayerAim.TRAJECTORY;
            side.Init(this);
            actionHandler.Init(this);

            strikerTurnCounter = 0;
            turnCounter = 0;
            // Only this overload registers the player with its team; the other overload assigns
            // neither team nor aim mode.
            team.AddPlayer(this);
        }

        /// <summary>
        /// Reuses an existing striker instead of instantiating one.
        /// </summary>
        public virtual void Init(PlayerSide side, int index, PlayerProfile profile, Striker striker)
        {
            this.striker = striker;
            this.side = side;
            this.index = index;
            this.profile = profile;
            side.Init(this);
            actionHandler.Init(this);

            strikerTurnCounter = 0;
            turnCounter = 0;
        }

        public virtual void TurnStart(bool isFirstTurn = false)
        {
            this.isFirstTurn = isFirstTurn;
            isMyTurn = true;
            // ActivateInitialAction is passed to Show as its callback, and that callback activates
            // the aim action.
            striker.Show(ActivateInitialAction);
            team.view.SetTurnStart(team.GetIndexOfPlayerInTeam(this));
            GameManager.Instance.currentCarromGame.OnTurnStart();

            AnimateCamera();

            // StartTimer stops any running countdown first; the next call then pauses it on an
            // offline first turn.
            StartTimer();
            CheckForPauseTimer();
            strikerTurnCounter++;
            turnCounter++;
            GameplayUIManager.Instance.gameplayView.inGameTutorial.StartInGameTutorial();
            Carrom.Instance.StartCoinShineEffect(team.coinType);
        }

        public virtual void TurnOver()
        {

            isMyTurn = false;
            actionHandler.ActivateAction(actionHandler.nullAction);
            team.view.SetTurnEnd();
            GameManager.Instance.currentCarromGame.OnTurnEnd();
            GameplayUIManager.Instance.gameplayView.inGameTutorial.StopInGameTutorial();
            striker.Hide();

            Carrom.Instance.StopCoinShineEffect();
        }

        public virtual void HitStriker(float power)
        {
            // power is a 0..1 fraction scaled by the striker's real force.
            striker.AddForce(striker.strikerDetail.GetRealForce() * power);
            Carrom.Instance.StopCoinShineEffect();
        }

        public virtual void OnMoveStart()
        {

        }

        public virtual void AnimateCamera()
        {
        }

        public virtual void OnTimeOver()
        {
            TurnOver();
        }

        public virtual void ShowEmoji(int index)
        {
            team.view.ShowEmoji(index);
        }

        public virtual void ShowEmojiAtGAmeOver(int index)
        {
            team.view.ShowEmojiAtGameOver(index);
        }
        #endregion

        public void ShowStriker()
        {
            striker.Show(ActivateInitialAction, false);
        }

        public void SetTimerPause(bool isPaused)
        {
            isTimerPaused = isPaused;
        }

        public void AddCoins(List<Coin> coinsToAdd)
        {
            for (int i = 0; i < coinsToAdd.Count; i++)
            {
                AddCoin(coinsToAdd[i]);
            }
        }
        /// <summary>
        /// Each pocketed coin first pays off an outstanding due. With dueCounter at 2, the first
        /// two coins go back to the board and the third is kept by the team.
        /// </summary>
        public void AddCoin(Coin c)
        {
            c.Deactivate();
            if (team.dueCounter > 0)
            {
                team.dueCounter--;
                Carrom.Instance.AddCoin(c, this);
            }
            else
            {
                team.isOurCoinPocketedOnce = true;
                team.coins.Add(c);

                GameplayUIManager.Instance.gameplayView.coinPocketFeedbackView.Show(c.type, c.transform.position, team.view);
            }
        }

        /// <summary>
        /// Returns the first coin of the team's own type to the board; does nothing if the team
        /// holds none.
        /// </summary>
        public void Due()
        {
            Coin coinToDue = null;
            for (int i = 0; i < team.coins.Count; i++)
            {
                if (team.coins[i].type == team.coinType)
                {
                    coinToDue = team.coins[i];
                    break;
                }
            }

            if (coinToDue == null)
            {
                return;
            }

            team.coins.Remove(coinToDue);
            Carrom.Instance.AddCoin(coinToDue, this);
        }

        /// <summary>
        /// Prefers a black coin, then a white one; coins of other types are never returned here.
        /// </summary>
        public void DuePointBased()
        {
            Coin coinToDue = null;
            for (int i = 0; i < team.coins.Count; i++)
            {
                if (team.coins[i].type == CoinType.BLACK)
                {
                    coinToDue = team.coins[i];
                    break;
                }
            }

            if (coinToDue == null)
            {
                for (int i = 0; i < team.coins.Count; i++)
                {
                    if (team.coins[i].type == CoinType.WHITE)
                    {
                        coinToDue = team.coins[i];
                        break;
                    }
                }
            }

            if (coinToDue != null)
            {
                team.coins.Remove(coinToDue);
                Carrom.Instance.AddCoin(coinToDue, this);
            }
        }

        private void ActivateInitialAction()
        {
            actionHandler.ActivateAction(actionHandler.strikerAimAction);
        }

        private void CheckForPauseTimer()
        {
            // Pause only on an offline first turn; online games always run the clock.
            bool pauseTimer = isFirstTurn && !GameManager.Instance.IsOnlineGame();
            SetTimerPause(pauseTimer);
        }

        #region Timer
        private void StartTimer()
        {
            StopTimer();
            coroutineTimer = StartCoroutine(DoStartTimer());
        }

        public void StopTimer()
        {
            if (coroutineTimer != null)
            {
                StopCoroutine(coroutineTimer);
                coroutineTimer = null;
            }
        }

        private IEnumerator DoStartTimer()
        {
            float timer = 0;
            // rate is the fraction per second; a GetRealTime of 20 gives 0.05, so the countdown
            // ends after 20 unpaused seconds.
            float rate = 1 / striker.strikerDetail.GetRealTime();
            while (timer < 1)
            {
                // While paused, the fraction holds still but the UI below is still refreshed every
                // frame.
                if (!isTimerPaused)
                {
                    timer += Time.deltaTime * rate;
                }

                // Remaining fraction falls from 1 toward 0 and can dip slightly below 0 on the
                // final frame.
                team.view.SetTimer(1 - timer);

                GameplayUIManager.Instance.gameplayView.remaingTurnTime = 1 - timer;
                yield return null;
            }
            // The handle is cleared once the countdown has run to its end.
            OnTimeOver();
            coroutineTimer = null;
        }
        #endregion
    }
}
