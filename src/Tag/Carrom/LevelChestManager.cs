using System;
using System.Collections.Generic;
using EnergySuite;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The level chest. Closed, it waits out its timer (the EnergySuite value Level_Chest); then
    /// it is available and counts finished levels; after levelsToClaim of them it is to be
    /// claimed. Opening it gives its rolled rewards, shows them, and closes it again. The status
    /// is kept in PlayerPrefs.
    /// </summary>
    public class LevelChestManager : MonoBehaviour
    {
        public static LevelChestManager Instance;

        public static event Action onChestAvailable;
        public static event Action onChestClaimable;
        public static event Action onChestClaimed;

        public int chestWaitMinutes = 240;
        public int levelsToClaim = 5;

        public LevelChestStatus currentLevelChestStatus
        {
            get { return (LevelChestStatus)PlayerPrefs.GetInt("LevelChestStatus", (int)LevelChestStatus.CLOSE); }
            private set { PlayerPrefs.SetInt("LevelChestStatus", (int)value); }
        }

        private void Awake()
        {
            Instance = this;
        }

        private void OnEnable()
        {
            EnergySuiteManager.OnAmountChanged += OnAmountChanged;
            EventManager.onLevelOver += OnLevelOver;
        }

        private void OnDisable()
        {
            EnergySuiteManager.OnAmountChanged -= OnAmountChanged;
            EventManager.onLevelOver -= OnLevelOver;
        }

        private void Start()
        {
            if (currentLevelChestStatus == LevelChestStatus.CLOSE)
            {
                if (!EnergySuiteConfig.IsTimeValuePresentInInfo(TimeValue.Level_Chest))
                    StartTimer();
                else if (EnergySuiteConfig.IsValueFull(TimeValue.Level_Chest))
                    SetAvailable();
            }
        }

        public bool IsChestAvailable()
        {
            return currentLevelChestStatus == LevelChestStatus.AVAILABLE;
        }

        public bool IsChestClaimable()
        {
            return currentLevelChestStatus == LevelChestStatus.TO_BE_CLAIMED;
        }

        public void OpenChest()
        {
            if (!IsChestClaimable())
                return;
            List<BaseReward> rewards = RewardManager.Instance.GetRandomRewards();
            RewardManager.Instance.ClaimRewards(rewards);
            DataManager.Instance.levelModeData.numberOfPlayedLevelForLevelChest = 0;
            DataManager.Instance.levelModeData.SaveLevelData();
            currentLevelChestStatus = LevelChestStatus.CLOSE;
            StartTimer();
            if (onChestClaimed != null)
                onChestClaimed();
        }

        /// <summary>
        /// The chest's wait: a single unit, spent before the value is added so that its being full
        /// is never taken for a wait that is over; it comes back when the wait is.
        /// </summary>
        private void StartTimer()
        {
            EnergySuiteConfig.AddStoredInfo(TimeValue.Level_Chest, new TimeBasedValue(TimeValue.Level_Chest, chestWaitMinutes, 0, 1));
            EnergySuiteManager.Use(TimeValue.Level_Chest, 1);
            EnergySuiteManager.OnAddValue(EnergySuiteConfig.StoredInfo[TimeValue.Level_Chest]);
        }

        private void OnAmountChanged(int amount, TimeBasedValue value)
        {
            if (value.Type == TimeValue.Level_Chest && value.IsFull && currentLevelChestStatus == LevelChestStatus.CLOSE)
                SetAvailable();
        }

        private void SetAvailable()
        {
            currentLevelChestStatus = LevelChestStatus.AVAILABLE;
            if (onChestAvailable != null)
                onChestAvailable();
        }

        private void OnLevelOver()
        {
            if (!IsChestAvailable())
                return;
            LevelModeData levelModeData = DataManager.Instance.levelModeData;
            levelModeData.numberOfPlayedLevelForLevelChest++;
            levelModeData.SaveLevelData();
            if (levelModeData.numberOfPlayedLevelForLevelChest >= levelsToClaim)
            {
                currentLevelChestStatus = LevelChestStatus.TO_BE_CLAIMED;
                if (onChestClaimable != null)
                    onChestClaimable();
            }
        }
    }
}
