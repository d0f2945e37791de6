using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>The level map's tiers in order, each of LevelManager.LevelsPerTier levels.</summary>
    public class LevelsHolder : ScriptableObject
    {
        public List<TierData> tiers = new List<TierData>();
    }

    [Serializable]
    public class TierData
    {
        public string tierName;
        public int tierIndex;
    }
}
