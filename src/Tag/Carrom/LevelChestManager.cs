using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The level chest: closed, then available, then to be claimed; opening it gives its rewards
    /// and closes it again.
    /// </summary>
    public class LevelChestManager : MonoBehaviour
    {
        public static LevelChestManager Instance;

        public static event Action onChestAvailable;
        public static event Action onChestClaimable;
        public static event Action onChestClaimed;

        public LevelChestStatus currentLevelChestStatus;

        private void Awake()
        {
            Instance = this;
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
            List<BaseReward> rewards = RewardManager.Instance.GetRandomRewards();
            RewardManager.Instance.ClaimRewards(rewards);
            currentLevelChestStatus = LevelChestStatus.CLOSE;
            if (onChestClaimed != null)
                onChestClaimed();
        }
    }
}
