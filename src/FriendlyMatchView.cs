/*
 * Shows a friendly-match screen that pairs the local player's name, level and picture with the
 * challenged friend's, plus the room's entry coins and image. ShowView fills the screen. On the
 * challenger's side it then waits for the friend's answer; on the other side it goes straight to a
 * starting message. While the component is enabled it listens to EventManager.onChallengeResponse.
 * An answer, or the 30-second timeout raising a rejection through that same event, changes the
 * status text. OnBack clears the match mode, leaves matchmaking and returns to the main view.
 */
using System.Collections;
using System.Collections.Generic;
using Tag.Carrom;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class FriendlyMatchView : BaseView
{
    [Header("Room Data")]
    public Image imageRoomName;
    public Text textEntryAmount;

    [Header("Player References")]
    public Text textPlayerName;
    public Text textPlayerLevel;
    public Image imagePlayerProfilePic;

    [Header("Opponent References")]
    public FriendStatusData friendData;
    public Text textOpponentName;
    public Text textOpponentLevel;
    public Image imageOpponentPlayerProfilePic;
    public Text textWaitingForOpponent;
    public GameObject objectCanNotPlay;
    public Button backButton;
    public GameObject objectProcessView;



    private Coroutine coroutineWaitForOpponent;

    private void OnEnable()
    {
        EventManager.onChallengeResponse += EventManager_onChallengeResponse;
    }

    private void OnDisable()
    {
        EventManager.onChallengeResponse -= EventManager_onChallengeResponse;
    }

    /// <summary>
    /// SetData runs first and resets the status text, the can-not-play panel and the back button,
    /// so both branches start from the same waiting state before each one overrides it.
    /// </summary>
    public void ShowView(bool isChallenger)
    {
        base.ShowView();
        SetData();
        objectProcessView.SetActive(false);
        if (isChallenger)
        {
            // The handle is kept so the response handler can cancel the 30-second timeout. The
            // acceptor's coroutine is not stored because nothing stops it.
            coroutineWaitForOpponent = StartCoroutine(WaitForOpponent());
        }
        else
        {
            StartCoroutine(StartMatch());
        }

        UIManager.Instance.topBarView.HideView();

    }

    public void OnBack()
    {
        GameManager.Instance.matchMode=MatchMode.NONE;
        NetworkManager.Instance.network.OnBackWhileFinding();
        UIManager.Instance.mainView.ShowView(3);
        HideView();
    }

    private void SetData()
    {
        imageOpponentPlayerProfilePic.sprite = DataManager.Instance.avatarDefaultSprite;
        imagePlayerProfilePic.sprite = DataManager.Instance.avatarDefaultSprite;

        textPlayerName.text = DataManager.Instance.playerData.playerName;
        textPlayerLevel.text = DataManager.Instance.playerData.xp.level.ToString();
        imagePlayerProfilePic.sprite = DataManager.Instance.playerData.spritePicture;

        textEntryAmount.text = "Entry Amount : " + GameManager.Instance.roomDetail.entryCoins;
        imageRoomName.sprite = GameManager.Instance.roomDetail.spriteRoom;

        // Opponent details come from friendData, which must be assigned before ShowView is called.
        textOpponentName.text = friendData.playerName;
        textOpponentLevel.text = friendData.level.ToString();
        imageOpponentPlayerProfilePic.sprite = friendData.spriteFriendProfile;

        objectCanNotPlay.SetActive(false);
        textWaitingForOpponent.text = "Waiting For Opponent...";
        backButton.interactable = false;
    }

    private void EventManager_onChallengeResponse(bool isAccepted)
    {
        // An answer that arrives in time cancels the pending timeout, so the forced rejection is
        // not raised after a real reply. The handle is null when no challenger wait has ever been
        // started on this view.
        if (coroutineWaitForOpponent != null)
        {
            StopCoroutine(coroutineWaitForOpponent);
        }
        if (isAccepted)
        {
            backButton.interactable = false;
            objectProcessView.SetActive(true);
            textWaitingForOpponent.text = "Game will Start soon...";
        }
        else
        {
            textWaitingForOpponent.text = "Request Rejected...";
            objectCanNotPlay.SetActive(true);
        }

    }

    private IEnumerator DownloadImage(string url, Image image)
    {
        // A null or empty URL falls back to the default avatar. Otherwise the download is awaited
        // and its texture becomes a sprite covering the whole image, with a centred pivot.
        if (url != null && !url.Equals(""))
        {
            WWW www = new WWW(url);
            yield return www;
            Texture2D t = www.texture;
            image.sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
        }
        else
            image.sprite = DataManager.Instance.avatarDefaultSprite;
    }

    IEnumerator StartMatch()
    {
        textWaitingForOpponent.text = "Game will Start Soon...";
        objectProcessView.SetActive(true);
        yield return new WaitForSeconds(2f);
    }

    /// <summary>
    /// After 30 seconds with no answer, the wait counts as a rejection through the same event, a
    /// later answer is not heard, and matchmaking is then left.
    /// </summary>
    IEnumerator WaitForOpponent()
    {
        yield return new WaitForSeconds(30);
        EventManager.RaiseOnChallengeResponse(false);
        EventManager.onChallengeResponse -= EventManager_onChallengeResponse;
        NetworkManager.Instance.network.OnBackWhileFinding();
    }
}
