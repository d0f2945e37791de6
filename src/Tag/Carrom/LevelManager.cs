using System;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Knows the level being played in the level mode; none while another mode is played.
    /// </summary>
    public class LevelManager : MonoBehaviour
    {
        public static LevelManager Instance;

        public const int LevelsPerTier = 20;

        public LevelsHolder levelsHolder;

        [NonSerialized]
        public LevelData currentLevel;

        /// <summary>The tier of the level being played, else of the player's next level.</summary>
        public TierData currentTier
        {
            get
            {
                int levelNumber = currentLevel != null ? currentLevel.levelNumber : DataManager.Instance.levelModeData.currentLevelNumber;
                int index = (levelNumber - 1) / LevelsPerTier;
                return levelsHolder.tiers[Mathf.Clamp(index, 0, levelsHolder.tiers.Count - 1)];
            }
        }

        private void Awake()
        {
            Instance = this;
        }
    }

    [Serializable]
    public class LevelData
    {
        public int levelNumber;
    }
}
