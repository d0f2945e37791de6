/*
 * Runs the offline mode picker, which switches between a practice game against the computer with
 * easy, medium or hard AI and a local 1v1 game on one device. Opening it sets up a one-versus-one
 * game with a fresh room and easy AI. A Play button records which mode was picked and asks
 * ADManager to show its start-of-game ad, and the game starts from OnAdComplated. The mode and
 * difficulty strings feed the "modes" analytics events for play and abandon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    public class ModeSelectionView : BaseView
    {
        public PopUpAnimation popUpAnimation;

        [Header("Common Reference")]
        public AnimationCurve curveButtonSize;
        public Color colorButtonSelect;
        public Color colorButtonDeselect;
      
        [Header("Vs Computer Reference")]
        public GameObject objectPanelVsComputer;
        public RectTransform rectPractice;

        [Header("Local Multiplayer Reference")]
        public GameObject objectPanelLocalMultiplayer;
        public RectTransform rectLocal1v1;
        public InputField[] inputFieldPlayersName;

        private CarromGame carromGame;
        private bool canAnimate;

        [SerializeField] private Image buttonPractice;
        [SerializeField] private Image buttonLocal1v1;

        private string currentIntelligence_Log;
        private string currentGameMode_Log;

        public override void ShowView()
        {
            base.ShowView();
            popUpAnimation.ShoView(string.Empty);
            GameManager.Instance.gameType = GameType.OneVsOne;
            // A new RoomDataModel replaces any room left over from an earlier match.
            GameManager.Instance.roomDetail = new RoomDataModel();
            // Easy is the default each time the view opens, and this call also plays the button
            // sound.
            OnPlayerWithEasyAI();
        }

        void LogEvent(string action)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("game_mode", currentGameMode_Log);
            param.Add("difficulty", currentIntelligence_Log);
            NORRERIA.instance.LogEvent("modes", action, param);
        }
        private void StartOfflineGame()
        {
            for (int i= 0; i< inputFieldPlayersName.Length; i++)
            {
                if (inputFieldPlayersName[i].text == string.Empty)
                {
                     // Empty names fall back by position, so a blank second box becomes "Player
                     // 2". playerProfilesForOffline needs an entry for each input field.
                     PlayerManager.Instance.playerProfilesForOffline[i].playerName = string.Format("Player {0}", (i + 1));
                }
                else
                {
                    PlayerManager.Instance.playerProfilesForOffline[i].playerName = inputFieldPlayersName[i].text;
                }
            }
            GameManager.Instance.offlineGameMode.attemptType = AttemptType.NEW;
            currentIntelligence_Log = string.Empty;
            currentGameMode_Log = "local1v1";
            LogEvent("play");
            GameManager.Instance.StartOfflineGame();
        }
        private void StartOfflineAIGame()
        {
            GameManager.Instance.offlineAIGameMode.attemptType = AttemptType.NEW;
            currentIntelligence_Log = GameManager.Instance.offlineAIGameMode.GetDifficultyString();
            currentGameMode_Log = "practice";
            LogEvent("play");
            GameManager.Instance.StartOfflineAIGame();
        }

        /// <summary>
        /// Set by the Play buttons and read by the ad callback: true means local 1v1 and false
        /// means the AI game.
        /// </summary>
        bool isOffLine;
        /// <summary>
        /// Lets OnAdComplated start only one game per Play press; the flag is cleared before
        /// starting, so a repeated callback does nothing.
        /// </summary>
        bool canStartGame;

        void OnAdComplated()
        {
            if (canStartGame)
            {
                canStartGame = false;
                if (isOffLine)
                {
                  
                    StartOfflineGame();
                }
                else
                {
                    StartOfflineAIGame();
                }
            }

        }
        #region ButtonMethods

        public void OnPlayerWithEasyAI()
        {
            SoundManager.Instance.PlayButtonSFX();
            GameManager.Instance.offlineAIGameMode.SetAIBehaviourDifficultyProfileForOfflineComputerAI(BehaviourProfileMode.EASY);
        }

        public void OnPlayerWithMediumAI()
        {
            SoundManager.Instance.PlayButtonSFX();
            GameManager.Instance.offlineAIGameMode.SetAIBehaviourDifficultyProfileForOfflineComputerAI(BehaviourProfileMode.MEDIUM);
        }

        public void OnPlayerWithHardAI()
        {
            SoundManager.Instance.PlayButtonSFX();
            GameManager.Instance.offlineAIGameMode.SetAIBehaviourDifficultyProfileForOfflineComputerAI(BehaviourProfileMode.HARD);
        }

        public void OnPracticeClick()
        {
            SoundManager.Instance.PlayButtonSFX();
            // The chosen tab's sizeDelta becomes (70, 15) and the other's (-70, -5), along with
            // the select and deselect colours.
            rectPractice.sizeDelta = new Vector2(70, 15);
            rectLocal1v1.sizeDelta = new Vector2(-70, -5);
            buttonPractice.color = colorButtonSelect;
            buttonLocal1v1.color = colorButtonDeselect;
            objectPanelVsComputer.SetActive(true);
            currentGameMode_Log = "practice";
            objectPanelLocalMultiplayer.SetActive(false);
        }
        public void OnLocal1v1Click()
        {
            rectPractice.sizeDelta = new Vector2(-70, -5);
            rectLocal1v1.sizeDelta = new Vector2(70, 15);
            buttonPractice.color = colorButtonDeselect;
            buttonLocal1v1.color = colorButtonSelect;
            objectPanelVsComputer.SetActive(false);
            // Local play has no AI, so the difficulty is logged empty.
            currentIntelligence_Log = string.Empty;
            currentGameMode_Log = "local1v1";
            objectPanelLocalMultiplayer.SetActive(true);
            SoundManager.Instance.PlayButtonSFX();
        }

        public void OnPracticePlayClick()
        {
            SoundManager.Instance.PlayButtonSFX();
            isOffLine = false;
            canStartGame = true;
            Debug.Log("CAn Start Game "+ canStartGame);
            // The game starts from OnAdComplated, which ADManager is given as its callback.
            ADManager.Instance.ShowAdOnStartGame(OnAdComplated, GameMode.OFFLINE_AI);
        }
        public void OnLocal1v1PlayClick()
        {
            SoundManager.Instance.PlayButtonSFX();
            isOffLine = true;
            canStartGame = true;
            Debug.Log("CAn Start Game " + canStartGame);
            ADManager.Instance.ShowAdOnStartGame(OnAdComplated, GameMode.OFFLINE);
        }

        public void OnPanelClose()
        {
            SoundManager.Instance.PlayButtonSFX();
            UIManager.Instance.mainView.ShowView();
            this.HideView();
            // The difficulty logged with abandon is read from the AI mode, whichever tab is open.
            currentIntelligence_Log = GameManager.Instance.offlineAIGameMode.GetDifficultyString();
            LogEvent("abandon");
        }
        #endregion
    }
}
