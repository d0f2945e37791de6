/*
 * Lets the player type a six-character private room code, asks the server for that room, shows the
 * creator's name, level figure, room picture and profile image, and joins the match once the
 * player confirms. OnJoin sends the code through SocketManager. The answer comes back through
 * EventManager.onGetPrivateRoom, which this view subscribes to only while enabled, and a found
 * room swaps the code panel for the room panel. OnYes then checks coins against the room's entry
 * fee, sets up GameManager and the private match panel, and gives OnEnterToLobby to the network
 * layer as the join callback.
 */
using Tag.Carrom;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class JoinRoomView : BaseView
{
    /// <summary>
    /// Room from the last successful lookup. OnYes reads its roomIndex and creator data, so OnYes
    /// must only run after the room panel is shown.
    /// </summary>
    public PrivateRoomModel roomData;

    [Header("Room Code")]
    public GameObject roomCodeObject;
    public InputField inputRoomCode;
    public Text[] textRoomCode;

    [Header("Room Data")]
    public GameObject roomDataObject;
    public Text textRoomCreatorLevel;
    public Text textRoomCreatorName;
    public Image imageRoomCreatorProfile;
    public Image imageRoomPicture;

    private void OnEnable()
    {
        EventManager.onGetPrivateRoom += EventManager_onGetPrivateRoom;
        // Each time the view is enabled it returns to the empty code entry, so a room from an
        // earlier visit is not shown.
        SetData();
    }
    private void OnDisable()
    {
        EventManager.onGetPrivateRoom -= EventManager_onGetPrivateRoom;
    }

    void SetData()
    {
        roomCodeObject.SetActive(true);
        roomDataObject.SetActive(false);
        inputRoomCode.text = string.Empty;
    }
    void OnEnterToLobby(bool isSuccess)
    {
        if (isSuccess)
        {
            HideView();
        }
        else
        {
            // This is the failure path of the network join; the message's OK button runs
            // OnFailToJoinRoom, which returns to the main view.
            PopUp.Instance.messageView.ShowView("Opponent left the game. Please try again later", OnFailToJoinRoom);
            NORRERIA.instance.LogEvent("private_room", "opponent_left_game");
        }
    }
    void OnFailToJoinRoom()
    {
        UIManager.Instance.mainView.ShowView();
        this.HideView();
        UIManager.Instance.panelPrivateMatchView.HideView();
    }

    void EventManager_onGetPrivateRoom(PrivateRoomModel roomData)
    {
        // The spinner shown by OnJoin is hidden first, whatever the server answered.
        UIManager.Instance.processView.HideView();
        if (roomData.response.status)
        {
            this.roomData = roomData;
            textRoomCreatorName.text = roomData.data.name;
            textRoomCreatorLevel.text = roomData.data.xp.ToString();
           
            // roomIndex indexes RoomManager's room list. For example, 2 picks the third room's
            // sprite here and, in OnYes, that room's entry fee.
            imageRoomPicture.sprite = RoomManager.Instance.rooms[roomData.data.roomIndex].spriteRoom;
            StartCoroutine(DownloadImage(roomData.data.imageURL, imageRoomCreatorProfile));

            roomCodeObject.SetActive(false);
            roomDataObject.SetActive(true);
        }
        else
        {
            PopUp.Instance.messageView.ShowView(roomData.response.message);
            NORRERIA.instance.LogEvent("private_room", "join_room_not_found"); 
        }
    }
    public void OnValueChangedInputField()
    {
        // Fills the six single-character boxes from the typed text: for "AB3", boxes 0 to 2 get A,
        // B and 3, and boxes 3 to 5 are cleared. textRoomCode needs at least six entries.
        for (int i = 0; i < 6; i++)
        {
            if (i < inputRoomCode.text.Length)
            {
                textRoomCode[i].text = string.Empty + inputRoomCode.text[i];
            }
            else
            {
                textRoomCode[i].text = string.Empty;
            }
        }
    }
    #region ButtonMethods
    public void OnJoin()
    {
        // Only codes of exactly six characters are sent; shorter or longer text shows a message
        // instead.
        if (inputRoomCode.text.Length == 6)
        {
            UIManager.Instance.processView.ShowView();
            SocketManager.Instance.GetPrivateRoom(inputRoomCode.text);
            NORRERIA.instance.LogEvent("private_room", "join");

        }
        else
        {
            PopUp.Instance.messageView.ShowView("Please Enter Valid 6 digit Code");
        }
    }
    public void OnBack()
    {
        HideView();
    }
    public void OnNo()
    {
        HideView();
        UIManager.Instance.mainView.ShowView();
        NORRERIA.instance.LogEvent("private_room", "join_no");
    }
    public void OnYes()
    {
        // Example: a player with 500 coins and a room entry of 1000 gets the not-enough-coins
        // message, whose OK button returns to the main view.
        if (DataManager.Instance.playerData.coins >= RoomManager.Instance.rooms[roomData.data.roomIndex].entryCoins)
        {
            GameManager.Instance.matchMode = MatchMode.PRIVATE_ROOM;
            GameManager.Instance.roomDetail = RoomManager.Instance.rooms[roomData.data.roomIndex];
            GameManager.Instance.roomDetail.SetCurrentRoomSettings();

            UIManager.Instance.panelPrivateMatchView.friendData = roomData.data;
            UIManager.Instance.panelPrivateMatchView.ShowView(false);
            // The room code kept by NetworkManager comes from the server's roomName, while the
            // socket join sends the text the player typed.
            NetworkManager.Instance.privateRoomCode = roomData.data.roomName;
            SocketManager.Instance.JoinPrivateRoom(inputRoomCode.text);
            // The PUN network is selected first because JoinGameForPrivateRoom is called through
            // NetworkManager.Instance.network.
            NetworkManager.Instance.SetNetwork(NetworkManager.Instance.punNetwork);
            NetworkManager.Instance.network.JoinGameForPrivateRoom(OnEnterToLobby);

            NORRERIA.instance.LogEvent("private_room", "join_yes");
        }
        else
        {
            PopUp.Instance.messageView.ShowView("You Don't have enough COINS to join this game", OnFailToJoinRoom);
        }
    }
    #endregion


    IEnumerator DownloadImage(string url, Image image)
    {
        // A null, empty or "GUEST_URL" address uses the default avatar with no download. Any other
        // address is fetched with WWW and wrapped in a centred sprite at 100 pixels per unit.
        if (url != null && !url.Equals(string.Empty) && !url.Equals("GUEST_URL"))
        {
            WWW www = new WWW(url);
            yield return www;
            Texture2D t = www.texture;
            www.Dispose();
            image.sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f), 100f);
        }
        else
        {
            image.sprite = DataManager.Instance.avatarDefaultSprite;
        }
    }
}
