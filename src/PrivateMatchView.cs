/*
 * Drives the private-room waiting screen for both the player who creates a room and the one who
 * joins it. ShowView clears the opponent slot and fills in the player and room details, then
 * either shows the creator's "generating code" state or fills the opponent slot right away from
 * friendData. While the view is enabled it listens for two events: room creation fills in the
 * spaced-out code and enables sharing, and an opponent joining copies that opponent's data in and
 * locks the back button. Sharing opens an Android send intent whose text includes the room code as
 * shown on screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PrivateMatchView : Tag.Carrom.BaseView
{
    [Header("Room Data")]
    public Image imageRoomName;
    public Text textRoomCode;

    [Header("Player References")]
    public Text textPlayerName;
    public Text textPlayerLevel;
    public Image imagePlayerProfilePic;

    [Header("Opponent References")]
    public Tag.Carrom.PrivateRoomDataModel friendData;
    public Text textOpponentName;
    public Text textOpponentLevel;
    public Image imageOpponentPlayerProfilePic;

    [Header("Other")]
    public Text textWaitingForOpponent;
    public Button backButton;
    public Text textEntryAmount;
    public Button buttonShareCode;
    public GameObject objectProcessView;

    /// <summary>
    /// Handlers are attached only while the view is enabled, so room events update it only while it
    /// is active.
    /// </summary>
    void OnEnable()
    {
        Tag.Carrom.EventManager.onPrivateRoomCreated += EventManager_onPrivateRoomCreated;
        Tag.Carrom.EventManager.onOpponentJoinedPrivateRoom += EventManager_onOpponentJoinedPrivateRoom;
    }

    /// <summary>
    /// Removes the same handlers added in OnEnable, so a disabled or destroyed view no longer
    /// receives room updates.
    /// </summary>
    void OnDisable()
    {
        Tag.Carrom.EventManager.onPrivateRoomCreated -= EventManager_onPrivateRoomCreated;
        Tag.Carrom.EventManager.onOpponentJoinedPrivateRoom -= EventManager_onOpponentJoinedPrivateRoom;
    }

    /// <summary>
    /// The order matters: ResetOpponentData turns the share button on and SetPlayerData turns it
    /// back off. A creator therefore cannot share until EventManager_onPrivateRoomCreated supplies
    /// a code. A joiner gets the opponent filled in from friendData, and SetOpponentData disables
    /// back.
    /// </summary>
    public void ShowView(bool isChallenger)
    {
        base.ShowView();
        ResetOpponentData();
        SetPlayerData();
        objectProcessView.SetActive(false);
        if (isChallenger)
        {
            SetChallengerData();
        }
        else
        {
            SetOpponentData();
            SetReceiverData();
        }
    }

    /// <summary>
    /// Clears the match mode and tells the network layer to stop searching before returning to main
    /// view page 3, then logs and hides this view.
    /// </summary>
    public void OnBack()
    {
        Tag.Carrom.GameManager.Instance.matchMode = Tag.Carrom.MatchMode.NONE;
        Tag.Carrom.NetworkManager.Instance.network.OnBackWhileFinding();
        Tag.Carrom.UIManager.Instance.mainView.ShowView(3);
        NORRERIA.instance.LogEvent("private_room", "create_back");
        HideView();
    }

    public void ShareRoomCode()
    {
        NORRERIA.instance.LogEvent("private_room", "create_share");
        StartCoroutine(ShareAndroidText());
    }

    #region Private Functions
    /// <summary>
    /// Share stays disabled here because no room code exists yet at this point in ShowView.
    /// </summary>
    void SetPlayerData()
    {
        textPlayerName.text = Tag.Carrom.DataManager.Instance.playerData.playerName;
        textPlayerLevel.text = Tag.Carrom.DataManager.Instance.playerData.xp.level.ToString();
        imagePlayerProfilePic.sprite = Tag.Carrom.DataManager.Instance.playerData.spritePicture;
        imageRoomName.sprite = Tag.Carrom.GameManager.Instance.roomDetail.spriteRoom;
        textEntryAmount.text = "Entry Amount : " + Tag.Carrom.GameManager.Instance.roomDetail.entryCoins;
        buttonShareCode.interactable = false;
    }

    void SetChallengerData()
    {
        textRoomCode.text = "Generating Code...";
        textWaitingForOpponent.text = "Waiting For Opponent...";
        textWaitingForOpponent.gameObject.SetActive(true);
    }

    /// <summary>
    /// A joiner already typed the code, so it is read back from the join panel's input field and
    /// spaced out the same way as a generated code.
    /// </summary>
    void SetReceiverData()
    {
        textRoomCode.text = SetRoomCodeFormate(Tag.Carrom.UIManager.Instance.panelJoinRoomView.inputRoomCode.text);
        textWaitingForOpponent.text = "Game will start Soon...";
        objectProcessView.SetActive(true);
        textWaitingForOpponent.gameObject.SetActive(true);
    }

    /// <summary>
    /// The level label shows friendData.xp. The picture loads asynchronously, so the default avatar
    /// set by ResetOpponentData stays visible until the download finishes.
    /// </summary>
    void SetOpponentData()
    {
        textOpponentName.text = friendData.name;
        textOpponentLevel.text = friendData.xp + "";
        textOpponentLevel.transform.parent.gameObject.SetActive(true);
        StartCoroutine(DownloadImage(friendData.imageURL, imageOpponentPlayerProfilePic));
        // Once an opponent is set the match is starting, so going back is disabled until the view
        // is shown for the next room.
        backButton.interactable = false;
        objectProcessView.SetActive(true);
        textWaitingForOpponent.text = "Game will start Soon...";
    }

    /// <summary>
    /// Restores the empty opponent slot and re-enables both buttons, undoing SetOpponentData from a
    /// previous room.
    /// </summary>
    void ResetOpponentData()
    {
        textOpponentName.text = string.Empty;
        textOpponentLevel.transform.parent.gameObject.SetActive(false);
        imageOpponentPlayerProfilePic.sprite = Tag.Carrom.DataManager.Instance.avatarDefaultSprite;
        buttonShareCode.interactable = true;
        backButton.interactable = true;
    }

    /// <summary>
    /// Puts two spaces between characters but none after the last. For example, "ABC" becomes "A  B
    /// C", and an empty input returns an empty string.
    /// </summary>
    string SetRoomCodeFormate(string roomCode)
    {
        string code = string.Empty;
        for (int i = 0; i < roomCode.Length; i++)
        {
            if (i == roomCode.Length - 1)
                code += roomCode[i];
            else
                code += roomCode[i] + "  ";
        }

        return code;
    }
    #endregion

    #region Event Callbacks
    /// <summary>
    /// Fired once the server creates the room; only from this point can the creator share the code.
    /// </summary>
    void EventManager_onPrivateRoomCreated(string roomCode)
    {
        textRoomCode.text = SetRoomCodeFormate(roomCode);
        buttonShareCode.interactable = true;
    }

    /// <summary>
    /// Acts only when the response status is true; otherwise the view keeps waiting and sharing
    /// stays as it was.
    /// </summary>
    void EventManager_onOpponentJoinedPrivateRoom(Tag.Carrom.PrivateRoomModel data)
    {
        if (data.response.status)
        {
            buttonShareCode.interactable = false;
            friendData = data.data;
            SetOpponentData();
            NORRERIA.instance.LogEvent("private_room", "private_room_game_start");
        }
    }
    #endregion

    #region Web Calling
    /// <summary>
    /// A null, empty or "GUEST_URL" address falls back to the default avatar. Otherwise it waits
    /// for the download and reads the texture before disposing the request. It then builds a sprite
    /// covering the whole texture, centred, at 100 pixels per unit.
    /// </summary>
    IEnumerator DownloadImage(string url, Image image)
    {
        if (url != null && !url.Equals(string.Empty) && !url.Equals("GUEST_URL"))
        {
            WWW www = new WWW(url);
            yield return www;
            Texture2D t = www.texture;
            www.Dispose();
            image.sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f), 100f);
        }
        else
            image.sprite = Tag.Carrom.DataManager.Instance.avatarDefaultSprite;
    }
    #endregion

    #region Native Call
    /// <summary>
    /// Builds a plain-text ACTION_SEND intent with subject, title and body, and launches it through
    /// Unity's current activity. The body embeds textRoomCode.text, so the shared code keeps its
    /// display spacing.
    /// </summary>
    IEnumerator ShareAndroidText()
    {
        yield return new WaitForEndOfFrame();
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Carrom Clash");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Come and play Carrom Clash.");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "I want to play *CARROM CLASH* with you! Please install from https://play.google.com/store/apps/details?id=com.example.carromgame \n My Room code is \"" + textRoomCode.text + "\"");
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
    #endregion
}
