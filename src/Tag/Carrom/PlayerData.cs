using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The player's record as the server keeps it. The game progress travels as the JSON string
    /// data and is used through userData once parsed.
    /// </summary>
    [Serializable]
    public class PlayerData
    {
        public string _id;
        public string facebookId;
        public string playerName;
        public string imageURL;
        public string data;
        public XpModel xp = new XpModel();
        public int coins;
        public int notes;
        public int currentStrikerId;

        [JsonIgnore]
        public UserData userData = new UserData();

        [JsonIgnore]
        public LoginType loginType { get; set; }

        [JsonIgnore]
        public Sprite spritePicture { get; set; }

        /// <summary>The progress a new player starts with, as sent with a first login.</summary>
        public static object GetServerDefaultData()
        {
            UserData userData = new UserData();
            userData.statistics.Init();
            return userData;
        }

        public void AddCoin(int amount, bool canWaitForAction)
        {
            coins += amount;
            EventManager.RaiseOnCoinChange(coins);
            Save(canWaitForAction);
        }

        public void AddNotes(int amount, bool canWaitForAction)
        {
            notes += amount;
            EventManager.RaiseOnNoteChange(notes);
            Save(canWaitForAction);
        }

        public void PurchaseCoin(int amount)
        {
            AddCoin(amount, false);
        }

        public void Save(bool canWaitForAction)
        {
            DataManager.Instance.SavePlayerData(canWaitForAction);
        }
    }
}
