/*
 * Acts as a static event hub. Each Raise method calls its event only when at least one handler is
 * attached, so raising with no subscribers does nothing instead of throwing. The events are
 * static, so handlers stay referenced until they are removed, whatever happens to any instance of
 * this component. Only RaiseOnProfilePicChange does more than forward its argument: it first
 * stores the picture in the player data.
 */
using UnityEngine;

namespace Tag.Carrom
{
    public class EventManager : MonoBehaviour
    {
        #region Delegates
        /// <summary>
        /// Parameterless delegates carry no payload, so their handlers must read any state they
        /// need from elsewhere.
        /// </summary>
        public delegate void OnGameStart();
        public delegate void OnGameOver();
        public delegate void OnLevelOver();
        public delegate void OnMoveStart();
        public delegate void OnMoveOver();
        
        // Coin,Note change delegates
        public delegate void OnCoinChange(int coin);
        public delegate void OnNoteChange(int note);

        public delegate void OnProfilePicChange(Sprite pic);

        public delegate void OnFacebookFriendFetched();
        public delegate void OnGetChallenge(ChallengerModel data);
        public delegate void OnFriendStatusChange(FriendStatusData data);
        
        public delegate void OnChallengeResponse(bool isAccepted);

        public delegate void OnShopVisit();
        public delegate void OnStrikerVisit();

        public delegate void OnGetPrivateRoom(PrivateRoomModel roomData);
        public delegate void OnPrivateRoomCreated(string roomCode);
        public delegate void OnOpponentJoinedPrivateRoom(PrivateRoomModel data);

        public delegate void OnPowerUpValueChange();
        #endregion

        #region events

        /// <summary>
        /// Handlers run in the order they were added. Because the delegate is called directly, an
        /// exception in one handler stops the handlers after it.
        /// </summary>
        public static event OnGameStart onGameStart;
        public static void RaiseOnGameStart()
        {
            // With no handlers the event field is null, and calling it would throw a
            // NullReferenceException.
            if (onGameStart != null)
                onGameStart();
        }

        public static event OnGameOver onGameOver;
        public static void RaiseOnGameOver()
        {
            if (onGameOver != null)
                onGameOver();
        }

        public static event OnLevelOver onLevelOver;
        public static void RaiseOnLevelOver()
        {
            if (onLevelOver != null)
                onLevelOver();
        }

        public static event OnMoveStart onMoveStart;
        public static void RaiseOnMoveStart()
        {
            if (onMoveStart != null)
                onMoveStart();
        }

        public static event OnMoveOver onMoveOver;
        public static void RaiseOnMoveOver()
        {
            if (onMoveOver != null)
                onMoveOver();
        }

        // Coin,Note changed Event and RaiseEvent Functions
        #region coin_note_events

        public static event OnCoinChange onCoinChange;
        /// <summary>
        /// The coin value is passed through as given, with no range check, so zero or negative
        /// amounts reach handlers unchanged.
        /// </summary>
        public static void RaiseOnCoinChange(int coin)
        {
            if (onCoinChange != null)
                onCoinChange(coin);
        }

        public static event OnNoteChange onNoteChange;
        public static void RaiseOnNoteChange(int note)
        {
            if (onNoteChange != null)
                onNoteChange(note);
        }

        #endregion

        // Facebook ProfilePicture Fetch event and Calling
        public static event OnProfilePicChange onProfilePicChange;
        public static void RaiseOnProfilePicChange(Sprite pic)
        {
            // The sprite is stored before handlers run, so any handler that reads the player data
            // sees the new picture. It is stored even when no handler is attached.
            DataManager.Instance.playerData.spritePicture = pic;
            if (onProfilePicChange != null)
                onProfilePicChange(pic);
        }

        public static event OnFacebookFriendFetched onFacebookFriendFetched;
        public static void RaiseOnFacebookFriendFetched()
        {
            if (onFacebookFriendFetched != null) onFacebookFriendFetched();
        }
        
        
        // Challenger Request
        public static event OnGetChallenge onGetChallenge;
        public static void RaiseOnGetChallenge(ChallengerModel data)
        {
            // The log before the check and the one inside it show together whether a challenge
            // arrived while nothing was subscribed.
            Debug.Log("Raise Get Challenge");
            if (onGetChallenge != null)
            {
                Debug.Log("Raise Get Challenge Inside");
                onGetChallenge(data);
            }
        }
        
        // Activity Status Event
        public static event OnFriendStatusChange onFriendStatusChange;
        public static void RaiseOnFriendStatusChange(FriendStatusData data)
        {
            if (onFriendStatusChange != null) onFriendStatusChange(data);
        }
        
        
        // Challenge Response Event 
        public static event OnChallengeResponse onChallengeResponse;
        /// <summary>
        /// The same bool goes to every handler, so accept and decline share one event.
        /// </summary>
        public static void RaiseOnChallengeResponse(bool isAccepted)
        {
            if (onChallengeResponse != null) onChallengeResponse(isAccepted);
        }

        public static event OnShopVisit onShopVisit;
        public static void RaiseOnShopVisit()
        {
            if (onShopVisit != null) onShopVisit();
        }
        public static event OnStrikerVisit onStrikerVisit;
        public static void RaiseOnStrikerVisit()
        {
            if (onStrikerVisit != null) onStrikerVisit();
        }


        public static event OnGetPrivateRoom onGetPrivateRoom;
        /// <summary>
        /// A null room model is forwarded as is, so handlers must check for it themselves.
        /// </summary>
        public static void RaiseOnGetPrivateRoom(PrivateRoomModel roomData)
        {
            if (onGetPrivateRoom != null) onGetPrivateRoom(roomData);
        }

        public static event OnPrivateRoomCreated onPrivateRoomCreated;
        /// <summary>
        /// The room code is forwarded unchecked, including null or empty strings.
        /// </summary>
        public static void RaiseOnPrivateRoomCreated(string roomCode)
        {
            if (onPrivateRoomCreated != null) onPrivateRoomCreated(roomCode);
        }

        public static event OnOpponentJoinedPrivateRoom onOpponentJoinedPrivateRoom;
        public static void RaiseOnOpponentJoinedPrivateRoom(PrivateRoomModel data)
        {
            if (onOpponentJoinedPrivateRoom != null) onOpponentJoinedPrivateRoom(data);
        }

        public static event OnPowerUpValueChange onPowerUpValueChange;
        /// <summary>
        /// The new value is not passed, so handlers must read the current power-up value from
        /// wherever it is stored.
        /// </summary>
        public static void RaiseOnPowerUpValueChange()
        {
            if (onPowerUpValueChange != null) onPowerUpValueChange();
        }
        #endregion







    }
}
