/*
 * Locally kept player profile: login identity, level and experience, currency, striker ownership
 * and counters, with gameplay statistics nested in PlayerStatistics.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    [System.Serializable]
    public class PlayerLocalData
    {
        public List<int> ownedStriker = new List<int>(1);
        public PlayerStatistics statistics = new PlayerStatistics();
        #region Facebook data
        public LoginType loginType;
        public string id; //This is the fb id
        public string playerName;
        public string imgUrl;
        /// <summary>
        /// Json.NET skips this sprite, so it is not part of the JSON form of this data.
        /// </summary>
        [JsonIgnore]
        public Sprite spritePicture;
        #endregion
        public int playerLevel;
        public int playerExperience;
        public int currentStrikerId;
        public int coin;
        public int notes;
        public int pocketedKing;
        public int pocketedCoins;
        public int currentChestId;
    }
}
