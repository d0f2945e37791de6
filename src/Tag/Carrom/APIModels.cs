/*
 * Data shapes exchanged with the server as JSON, plus one method that applies a chosen room to the
 * game. Each response type pairs a BaseModel status block with a data payload. RoomManager reads
 * RoomModel to fill its room list, after which each RoomDataModel also carries sprites and a
 * colour assigned locally. SetCurrentRoomSettings then pushes the room's coin count into
 * GameManager and its look into RoomManager.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    #region BaseModel
    [Serializable]
    public class BaseModel
    {
        /// <summary>
        /// RoomManager treats false as a failed request and shows message to the player.
        /// </summary>
        public bool status;
        public string message;
    }
    [Serializable]
    public class LoginModel
    {
        public BaseModel response;
        public PlayerData data;
    }
    #endregion
    [Serializable]
    public class XpModel
    {
        public int level;
        public int max;
        public int current_xp;
    }
    #region GetRoomModel
    [Serializable]
    public class RoomModel
    {
        public BaseModel response;
        public List<RoomDataModel> data;
    }
    [Serializable]
    public class RoomDataModel
    {
        public string _id;
        public string name;
        public int entryCoins;
        public int entryNotes;
        public int winCoins;
        public int winNotes;
        public int lossCoins;
        public int lossNotes;
        public int winXp;
        public RoomRuleType roomRuleType;
        public int unlockedAt;
        public int lossXp;
        public int minUserOnline;
        public int maxUserOnline;
        public int minAdReward;
        public int maxAdReward;
        /// <summary>
        /// RoomManager.SetSprites assigns these five fields from its own arrays by the room's
        /// position in the list.
        /// </summary>
        public Sprite spriteRoom;
        public Sprite spriteCarrom;
        public Sprite spriteGameplayBg;
        public Color colorGameplayBg;
        public Sprite spriteCarromDropShadow;

        /// <summary>
        /// SetCurrentRoomSettings writes the coin count to GameManager.Instance.coinCount, not to
        /// this field.
        /// </summary>
        public int coinCount;
        public int roomCatagory;
        /// <summary>
        /// Chooses settings from GameManager's current room name rather than from this object's own
        /// name, while the sprites and colour copied afterwards come from this entry. The listed
        /// names set 6 or 9 coins and a category of 0, 1 or 2; any other name falls to 9 coins and
        /// category 1. Only the carrom sprite, drop shadow and background colour are copied into
        /// RoomManager; its current background sprite is left as it was.
        /// </summary>
        public void SetCurrentRoomSettings()
        {
            switch (GameManager.Instance.roomDetail.name)
            {
                case "ahemdabad_royale":
                    GameManager.Instance.coinCount = 6;
                    roomCatagory = 0; break;
                case "hyderbad_nawab":
                    GameManager.Instance.coinCount = 6;
                    roomCatagory = 0; break;
                case "delhi_delights":
                    GameManager.Instance.coinCount = 9;
                    roomCatagory = 1; break;
                case "mumbai_mahal":
                    GameManager.Instance.coinCount = 9;
                    roomCatagory = 1; break;
                case "bengaluru_blues":
                    GameManager.Instance.coinCount = 9;
                    roomCatagory = 1; break;
                case "chennai_club":
                    GameManager.Instance.coinCount = 9;
                    roomCatagory = 2; break;
                case "goa_cruise":
                    GameManager.Instance.coinCount = 9;
                    roomCatagory = 2; break;
                default:
                    GameManager.Instance.coinCount = 9;
                    roomCatagory = 1; break;

            }
            RoomManager.Instance.currentCarromSprite = spriteCarrom;
            RoomManager.Instance.currentCarromDropShadowSprite = spriteCarromDropShadow;
            RoomManager.Instance.currentGameplayBackgroundColor = colorGameplayBg;
        }
    }
    #endregion
    #region FriendsStatusmodel
    [Serializable]
    public class FriendsStatusModel
    {
        public BaseModel response;
        public List<FriendStatusData> data;
    }
    [Serializable]
    public class FriendStatusData
    {
        public string playerName;
        public string imageURL;
        /// <summary>
        /// Json.NET skips this field, so the profile sprite is neither read from nor written to
        /// JSON.
        /// </summary>
        [JsonIgnore]
        public Sprite spriteFriendProfile;
        public int level;
        public string _id;
        public string facebookId;
        public string data;
        public UserData userData;
        public int status;
    }
    #endregion
    #region ChallengerModel
    [Serializable]
    public class ChallengerModel
    {
        public string facebookId;
        public int roomIndex;
    }
    #endregion
    #region Private Room
    [Serializable]
    public class PrivateRoomModel
    {
        public BaseModel response;
        public PrivateRoomDataModel data;
    }
    [Serializable]
    public class PrivateRoomDataModel
    {
        public int roomIndex;
        public string name;
        public int xp;
        public string imageURL;
        public string roomName;
    }
    #endregion
}
