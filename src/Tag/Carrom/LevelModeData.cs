using System;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The level mode's progress, kept in PlayerPrefs under "LevelModeData".
    /// </summary>
    [Serializable]
    public class LevelModeData
    {
        public int currentLevelNumber = 1;
        public int numberOfPlayedLevelForLevelChest;
        public int undoPowerUp;
        public int bigTrajectoryPowerup;

        public void SaveLevelData()
        {
            PlayerPrefs.SetString("LevelModeData", JsonUtility.ToJson(this));
        }
    }
}
