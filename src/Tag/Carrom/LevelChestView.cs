/*
 * Shows the level chest panel for the state LevelChestManager reports: a countdown while closed,
 * progress out of five levels while available, and a claim button once the chest can be claimed.
 * Each state has a GameObject listed in levelChestStatusDatas; SetView turns on the one that
 * matches the current status and ResetView turns them all off. While enabled, the view redraws
 * whenever the manager raises its available, claimable or claimed events, and while closed it also
 * listens to EnergySuiteManager for timer ticks.
 */
using System.Collections.Generic;
using EnergySuite;
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    public class LevelChestView : BaseView
    {
        /// <summary>
        /// Needs an entry for each status the manager can report, because SetView uses the Find
        /// result directly.
        /// </summary>
        public List<LevelChestStatusData> levelChestStatusDatas;

        #region Close Status References
        [Space(2), Header("Close Status References"), Header("References")]
        public Text timerText;
        #endregion
        #region Available Status References
        [Header("Available Status References")]
        public List<Image> levelIndicatorImages;
        public Text levelStatusText;
        #endregion
        #region Claim Status References
        [Header("Claim Status References")]
        public Button claimButton;
        #endregion

        #region Unity Methods
        void OnEnable()
        {
            LevelChestManager.onChestAvailable += UpdateView;
            LevelChestManager.onChestClaimable += UpdateView;
            LevelChestManager.onChestClaimed += UpdateView;
            SetView();
        }

        void OnDisable()
        {
            LevelChestManager.onChestAvailable -= UpdateView;
            LevelChestManager.onChestClaimable -= UpdateView;
            LevelChestManager.onChestClaimed -= UpdateView;
            ResetView();
        }

        public void UpdateView()
        {
            // Events that arrive while the view is inactive are ignored; OnEnable redraws from the
            // current status anyway.
            if (gameObject.activeInHierarchy)
            {
                // Resetting first turns off the previous state's object and drops the timer
                // subscription, so a repeated CLOSE does not add the handler twice.
                ResetView();
                SetView();
            }
        }
        #endregion

        #region Methods

        #region Set & Reset View Methods
        private void SetView()
        {
            levelChestStatusDatas.Find(x => x.currentLevelChestStatus == LevelChestManager.Instance.currentLevelChestStatus).gameObjectToBeEnabled.SetActive(true);
            switch (LevelChestManager.Instance.currentLevelChestStatus)
            {
                case LevelChestStatus.CLOSE:
                    OnCloseLevelChestStatus();
                    return;
                case LevelChestStatus.AVAILABLE:
                    OnAvailableLevelChestStatus();
                    return;
                case LevelChestStatus.TO_BE_CLAIMED:
                    return;
            }
        }

        private void ResetView()
        {
            foreach (LevelChestStatusData levelChestStatusData in levelChestStatusDatas)
            {
                levelChestStatusData.gameObjectToBeEnabled.SetActive(false);
            }
            // Only the CLOSE state holds a subscription; it is undone whatever the status now, as
            // the status may already have moved on from CLOSE.
            ResetCloseLevelChestStatus();
        }
        #endregion

        #region Close Status Methods
        private void OnCloseLevelChestStatus()
        {
            EnergySuiteManager.OnTimeLeftChanged += OnTimeLeftChanged;
        }

        private void ResetCloseLevelChestStatus()
        {
            EnergySuiteManager.OnTimeLeftChanged -= OnTimeLeftChanged;
        }

        private void OnTimeLeftChanged(System.TimeSpan timeLeft, TimeBasedValue timeBasedValue)
        {
            // EnergySuiteManager reports on several timers and only the level chest one updates
            // the text; for example, 1 h 5 min 9 s reads "01:05:09".
            if (timeBasedValue.Type == TimeValue.Level_Chest)
            {
                timerText.text = string.Format("{0:00}:{1:00}:{2:00}", timeLeft.Hours, timeLeft.Minutes, timeLeft.Seconds);
            }
        }
        #endregion
        #region Available Status Methods
        private void OnAvailableLevelChestStatus()
        {
            int levelsPlayed = DataManager.Instance.levelModeData.numberOfPlayedLevelForLevelChest;
            // Example: with 3 levels played, the text reads "3 / 5 Levels" and the first three
            // indicator images show.
            levelStatusText.text = levelsPlayed.ToString() + " / 5 Levels";

            for (int i = 0; i < levelIndicatorImages.Count; i++)
            {
                if (i < levelsPlayed)
                {
                    levelIndicatorImages[i].gameObject.SetActive(true);
                }
                else
                {
                    levelIndicatorImages[i].gameObject.SetActive(false);
                }
            }
        }
        #endregion
        #region Claim Status Methods
        public void OnButtonClick_ClaimReward()
        {
            // The view hides before OpenChest, so any chest events OpenChest raises find it
            // inactive and skip the redraw.
            HideView();
            LevelChestManager.Instance.OpenChest();
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Pairs a chest status with the object to show for it.
    /// </summary>
    [System.Serializable]
    public class LevelChestStatusData
    {
        public LevelChestStatus currentLevelChestStatus;
        public GameObject gameObjectToBeEnabled;
    }
}
