/*
 * Serializable user record of purchase flags, counters and owned items, whose list and statistics
 * fields start as new instances rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    [Serializable]
    public class UserData
    {
        public bool isAdPackPurched;
        public bool isStarterPackPurched;
        public bool isSpacialPackPurched;

        public int pocketedKing;
        public int pocketedCoins;

        /// <summary>
        /// The capacity of one only reserves space, so the list still starts empty.
        /// </summary>
        public List<int> ownedStriker = new List<int>(1);

        public int currentChestId;
        public PlayerStatistics statistics = new PlayerStatistics();
    }
}
