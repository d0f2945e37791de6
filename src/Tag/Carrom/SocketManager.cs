/*
 * Connects the game to a Socket.IO server for friend challenges, private rooms, game start and
 * finish, and a Firebase token message. Start subscribes handlers for the server's named events.
 * Each outgoing method builds a JSONObject from the player's saved data and emits it, and the
 * handlers parse replies and mostly pass them on as EventManager events. The only shared state,
 * isUserRegistered, lets the connect handler repeat the addUser registration after each reconnect
 * once the user has first registered. Registration and friend-status listening begin only when
 * EventManager reports that the Facebook friend list was fetched.
 */
using System;
using System.Linq;
using Tag.Carrom;
using SocketIO;
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>
    /// Shape of the reply that JsonUtility reads in Socket_OnSetFirebaseToken: a response object,
    /// whose status is logged, and a data string. The fields are public so JsonUtility fills them
    /// by key name.
    /// </summary>
    [Serializable]
    public class FirebaseTokenModel
    {
        public BaseModel response;
        public string data;
    }
}

/// <summary>
/// Scene singleton whose socket field must be assigned in the Inspector; Instance points at the
/// last SocketManager to run Awake.
/// </summary>
public class SocketManager : MonoBehaviour
{
    public static SocketManager Instance;
    public SocketIOComponent socket;

    /// <summary>
    /// Set on the first RegisterUser call and never cleared here, so Socket_OnConnected re-sends
    /// addUser on each later connect event.
    /// </summary>
    private bool isUserRegistered = false;
    private Action<bool, string> actionForSendChallenge;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        EventManager.onFacebookFriendFetched += EventManager_onFacebookFriendFetched;
    }

    private void OnDisable()
    {
        EventManager.onFacebookFriendFetched -= EventManager_onFacebookFriendFetched;
    }

    private void Start()
    {
        // onFriendStatusChanged is not bound here; it is added in
        // EventManager_onFacebookFriendFetched once friends are known.
        socket.On("connect", Socket_OnConnected);
        socket.On("onGetChallenge", Socket_OnGetChallenge);
        socket.On("onChallengeResponse", Socket_OnChallengeResponse);
        socket.On("onSendChallengeResult", Socket_OnSendChallengeResult);
        socket.On("onManageChallengeResult", Socket_OnManageChallengeResult);
        socket.On("onCreatePrivateRoom", Socket_OnCreatePrivateRoom);
        socket.On("onGetPrivateRoom", Socket_OnGetPrivateRoom);
        socket.On("onOpponentJoinPrivateRoom", Socket_OnOpponentJoinPrivateRoom);
        socket.On("onError", Socket_OnError);
    }

    public bool IsConnected()
    {
        return socket.IsConnected;
    }

    public void Connect()
    {
        socket.Connect();
    }

    public void Disconnect()
    {
        socket.Close();
    }

    #region EMIT EVENTS

    public void RegisterUser()
    {
        // The flag is raised before emitting so that the next connect event repeats this
        // registration, covering a socket that reconnects later.
        isUserRegistered = true;
        JSONObject json = new JSONObject();
        json.AddField("facebookId", DataManager.Instance.playerData.facebookId);
        // Friend ids are flattened into one comma-separated string; for example, ids 12 and 34
        // become "12,34".
        json.AddField("friendIds", string.Join(",", FacebookManager.Instance.friendIds.Select(n => n.ToString()).ToArray()));
        socket.Emit("addUser", json);
    }

    public void SendChallenge(string friendFacebookId, int roomIndex)
    {
        JSONObject json = new JSONObject();
        json.AddField("facebookId", DataManager.Instance.playerData.facebookId);
        json.AddField("friendId", friendFacebookId);
        json.AddField("roomIndex", roomIndex);
        socket.Emit("sendChallenge", json);
    }

    public void CreatePrivateRoom(int roomIndex)
    {
        Debug.Log("Create Private Room");
        JSONObject json = new JSONObject();
        json.AddField("roomIndex", roomIndex);
        json.AddField("name", DataManager.Instance.playerData.playerName);
        // The xp key carries the player's level, not a raw experience total.
        json.AddField("xp", DataManager.Instance.playerData.xp.level);
        json.AddField("imageURL", DataManager.Instance.playerData.imageURL);
        // Needs a joined Photon room: CurrentRoom is null outside one, and reading Name would then
        // throw.
        json.AddField("roomName", Photon.Pun.PhotonNetwork.CurrentRoom.Name);
        socket.Emit("createPrivateRoom", json);
    }

    public void GetPrivateRoom(string roomCode)
    {
        Debug.Log("Join Private Room");
        JSONObject json = new JSONObject();
        json.AddField("code", roomCode);
        socket.Emit("getPrivateRoom", json);
    }

    public void JoinPrivateRoom(string roomCode)
    {
        Debug.Log("Join Private Room");
        JSONObject json = new JSONObject();
        json.AddField("code", roomCode);
        json.AddField("name", DataManager.Instance.playerData.playerName);
        json.AddField("xp", DataManager.Instance.playerData.xp.level);
        json.AddField("imageURL", DataManager.Instance.playerData.imageURL);
        socket.Emit("joinPrivateRoom", json);
    }

    public void ManageChallenge(string friendFBId, bool isAccepted)
    {
        JSONObject json = new JSONObject();
        json.AddField("friendId", friendFBId);
        json.AddField("isAccepted", isAccepted);
        socket.Emit("manageChallenge", json);
    }

    public void OnGameStart()
    {
        Debug.Log("On Game Start");
        // The pending challenger is cleared before the server is told that the game started.
        UserHandler.Instance.RemoveChallenger();
        JSONObject json = new JSONObject();
        // Both ids come from room and player records loaded elsewhere, so roomDetail must be set
        // before this call.
        json.AddField("roomId", GameManager.Instance.roomDetail._id);
        json.AddField("userId", DataManager.Instance.playerData._id);
        socket.Emit("gameStart", json);
    }

    public void OnGameComplete(bool isWin)
    {
        Debug.Log("Game Complete");
        JSONObject json = new JSONObject();
        json.AddField("roomId", GameManager.Instance.roomDetail._id);
        json.AddField("userId", DataManager.Instance.playerData._id);
        json.AddField("isUserWin", isWin);
        socket.Emit("gameComplete", json);
    }

    public void OnRemoveUser()
    {
        socket.Emit("removeUser");
    }

    public void OnFirebaseTokenSend()
    {
        JSONObject json = new JSONObject();
        json.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
        json.AddField("facebookId", DataManager.Instance.playerData.facebookId);
        socket.Emit("setFirebaseToken", json);
    }

    public void SendNotificationToFriend(string friendId)
    {
        JSONObject json = new JSONObject();
        json.AddField("playerName", DataManager.Instance.playerData.playerName);
        json.AddField("friendId", friendId);
        socket.Emit("notifyToFriend", json);
    }

    #endregion

    #region CALLBACK FUNCTION
    void EventManager_onFacebookFriendFetched()
    {
        // Each friend-fetch event re-registers the user with the current friend list and binds
        // onFriendStatusChanged.
        RegisterUser();
        socket.On("onFriendStatusChanged", Socket_OnFriendStatusChanged);
    }

    void Socket_OnConnected(SocketIOEvent obj)
    {
        Debug.Log("SOCKET CONNECTED");
        if (isUserRegistered)
        {
            RegisterUser();
        }
    }

    void Socket_OnFriendStatusChanged(SocketIOEvent obj)
    {
        Debug.Log("On Friend Status Changed" + obj.data);
        // The friend record sits under the payload's data key; its JSON text is read again by
        // JsonUtility into FriendStatusData.
        FriendStatusData friend = JsonUtility.FromJson<FriendStatusData>(obj.data.GetField("data").ToString());
        EventManager.RaiseOnFriendStatusChange(friend);
    }

    void Socket_OnGetChallenge(SocketIOEvent obj)
    {
        Debug.Log("Get Challenge" + obj.data);
        ChallengerModel challenger = JsonUtility.FromJson<ChallengerModel>(obj.data.GetField("data").ToString());
        EventManager.RaiseOnGetChallenge(challenger);
    }

    void Socket_OnSendChallengeResult(SocketIOEvent obj)
    {
        Debug.Log("Send Challenge Result" + obj.data);
    }

    void Socket_OnManageChallengeResult(SocketIOEvent obj)
    {

        // bool.Parse accepts only the text true or false, ignoring case, so a status sent as a
        // quoted string or a number throws FormatException.
        bool status = bool.Parse(obj.data.GetField("status").ToString());

        // Only failure is acted on: the main view is restored, an error message is shown, and the
        // friendly match panel is closed. Success is left to other events.
        if (!status)
        {
            UIManager.Instance.mainView.ShowView();
            PopUp.Instance.messageView.ShowView("Something went wrong Please try again later", null);
            UIManager.Instance.panelFriendlyMatchView.HideView();
        }
    }

    void Socket_OnChallengeResponse(SocketIOEvent obj)
    {
        Debug.Log("Challenge Response" + obj.data);
        // Unlike the other handlers, the accepted flag is nested two levels deep, under data and
        // then isAccepted.
        bool result = bool.Parse(obj.data.GetField("data").GetField("isAccepted").ToString());
        EventManager.RaiseOnChallengeResponse(result);
    }

    void Socket_OnError(SocketIOEvent obj)
    {
        Debug.Log("On Error" + obj.data);
    }

    void Socket_OnCreatePrivateRoom(SocketIOEvent obj)
    {
        Debug.Log("On Create Private Room" + obj.data);
        // The success status is read from the nested response object. On failure, listeners
        // receive the text -1 instead of room data, so they must check for it.
        bool result = bool.Parse(obj.data.GetField("response").GetField("status").ToString());
        if (result)
            EventManager.RaiseOnPrivateRoomCreated(obj.data.GetField("data").ToString());
        else
            EventManager.RaiseOnPrivateRoomCreated("-1");


    }

    void Socket_OnGetPrivateRoom(SocketIOEvent obj)
    {
        Debug.Log("On Join Room" + obj.data);
        // Here the whole payload, not its data key, is deserialised, so PrivateRoomModel must
        // mirror the top-level reply.
        PrivateRoomModel roomModel = JsonUtility.FromJson<PrivateRoomModel>(obj.data.ToString());
        EventManager.RaiseOnGetPrivateRoom(roomModel);
    }

    void Socket_OnOpponentJoinPrivateRoom(SocketIOEvent obj)
    {
        Debug.Log("On Opponent Join Private Room" + obj.data);
        PrivateRoomModel roomModel = JsonUtility.FromJson<PrivateRoomModel>(obj.data.ToString());
        EventManager.RaiseOnOpponentJoinedPrivateRoom(roomModel);
    }

    void Socket_OnSetFirebaseToken(SocketIOEvent obj)
    {
        Debug.Log("On Socket_OnSetFirebaseToken" + obj.data);
        // Deserialises the full reply into FirebaseTokenModel only to log its response status.
        FirebaseTokenModel tokenmodel = JsonUtility.FromJson<FirebaseTokenModel>(obj.data.ToString());
        Debug.Log("On Socket_OnSetFirebaseToken" + tokenmodel.response.status);
    }

    #endregion
}
