/*
 * Defines the room table as an asset, with one serializable RoomDetails per room holding fees,
 * prize, rule text, experience rewards, unlock level, online-user range and sprites.
 * RoomsConfigEditor is a scene component whose context-menu commands copy its parallel lists into
 * that table one field at a time. Each command walks roomDetails from startingIndex to the end and
 * reads list entry i - startingIndex. List element 0 lands on room startingIndex, and rooms before
 * startingIndex keep their values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom {
    [CreateAssetMenu(fileName = "Rooms Config", menuName = "Carrom/Rooms Config")]
    public class RoomsConfig : ScriptableObject {
        public RoomDetails[] roomDetails;
    }

    [Serializable]
    public class RoomDetails {
        public string roomName;
        public int matchEntryFee;
        public int matchPrize;
        public string matchRule;

        /// <summary>
        /// Experience granted after a match in this room, one value for winning and one for losing.
        /// </summary>
        public int winExperience, loseExperience;
        public int unlockLevel;
        public int minUserOnline;
        public int maxUserOnline;
        public RoomRuleType roomRuleType;
        public Sprite spriteRoom;
        public Sprite spriteCarromBord;
    }

    public class RoomsConfigEditor : MonoBehaviour {
        public RoomsConfig roomConfig;
        /// <summary>
        /// Index of the first room these lists overwrite; with 0, list element 0 goes to room 0.
        /// </summary>
        public int startingIndex = 0;  //for editor purpose
        public List<string> roomName = new List<string>();
        public List<int> matchEntryFee = new List<int>();
        public List<int> matchPrize = new List<int>();
        public List<string> matchRule = new List<string>();
        public List<int> winExperience = new List<int>();
        public List<int> loseExperience = new List<int>();

        /// <summary>
        /// Each list must hold at least roomDetails.Length - startingIndex entries; a shorter list
        /// throws ArgumentOutOfRangeException partway through, after the earlier rooms are already
        /// written. Example: 5 rooms with startingIndex 2 fill rooms 2, 3 and 4 from list entries
        /// 0, 1 and 2.
        /// </summary>
        [ContextMenu("SetRoomName")]
        public void SetRoomName() {
            for (int i = startingIndex; i < roomConfig.roomDetails.Length; i++) {
                roomConfig.roomDetails[i].roomName = roomName[i - startingIndex];
            }
        }

        [ContextMenu("SetMatchEntryFee")]
        public void SetMatchEntryFee() {
            for (int i = startingIndex; i < roomConfig.roomDetails.Length; i++) {
                roomConfig.roomDetails[i].matchEntryFee = matchEntryFee[i - startingIndex];
            }
        }

        [ContextMenu("SetMatchPrize")]
        public void SetMatchPrize() {
            for (int i = startingIndex; i < roomConfig.roomDetails.Length; i++) {
                roomConfig.roomDetails[i].matchPrize = matchPrize[i - startingIndex];
            }
        }

        [ContextMenu("SetMatchRule")]
        public void SetMatchRule() {
            for (int i = startingIndex; i < roomConfig.roomDetails.Length; i++) {
                roomConfig.roomDetails[i].matchRule =  matchRule[i - startingIndex];
            }
        }

        /// <summary>
        /// Uses the same offset mapping and list-length requirement as the other setters.
        /// </summary>
        [ContextMenu("SetWinExperience")]
        public void SetWinExperience() {
            for (int i = startingIndex; i < roomConfig.roomDetails.Length; i++) {
                roomConfig.roomDetails[i].winExperience = winExperience[i - startingIndex];
            }
        }

        [ContextMenu("SetLoseExperience")]
        public void SetLoseExperience() {
            for (int i = startingIndex; i < roomConfig.roomDetails.Length; i++) {
                roomConfig.roomDetails[i].loseExperience = loseExperience[i - startingIndex];
            }
        }
    }
}
