using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>One tier of the level map with its row of level buttons.</summary>
    public class TierView : MonoBehaviour
    {
        public Text textTierName;
        public Level prefabLevel;
        public Transform content;
        public List<Level> tierLevels = new List<Level>();

        /// <summary>Numbers the tier's levels after the tiers before it.</summary>
        public void SetData(TierData tier, int index)
        {
            textTierName.text = tier.tierName;
            for (int i = 0; i < LevelManager.LevelsPerTier; i++)
            {
                Level level = Instantiate(prefabLevel, content);
                level.levelNumber = index * LevelManager.LevelsPerTier + i + 1;
                level.UpdateButton();
                tierLevels.Add(level);
            }
        }
    }
}
