/*
 * Drives one row of the friends list. SetData fills the labels, parses the friend's embedded JSON
 * stats into userData, orders the row among its siblings by status and starts loading the profile
 * picture. Depending on status, the challenge button then opens the friendly-match flow, shows a
 * popup or notifies the friend. The stats button hands the data and the loaded texture to the
 * statistics view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using Tag.Carrom;

public class Friend : MonoBehaviour
{
    public FriendStatusData data;
    public Text textFriendName;
    public Text textFriendStatus;
    public Text textXp;
    public RawImage imagePlayerProfile;
    public Button challangeButton;

    [Header("Status Color")]
    public Color offlineColor;
    public Color onlineColor;
    public Color playingColor;

    [SerializeField]
    private Color notInteractive;
    [SerializeField]
    private Color interactive;

    public void OnChallange()
    {
        if(data.status == (int)FriendStatus.ONLINE)
        {
            // The friend's data is handed to the friendly-match panel before room selection opens,
            // so the match knows whom it is against.
            GameManager.Instance.matchMode = MatchMode.FRIENDLY_MATCH;
            UIManager.Instance.panelFriendlyMatchView.friendData = this.data;
            SoundManager.Instance.PlayButtonSFX();
            UIManager.Instance.roomSelection.ShowView();
            UIManager.Instance.mainView.HideView();

        }
        else if(data.status == (int)FriendStatus.PLAYING)
        {
            UIManager.Instance.panelFacebookFriendView.popUpTextMessage.ShowView("Player is currently playing!");
        }
        else
        {
            // Any status other than online or playing, offline included, sends a socket
            // notification keyed by the friend's Facebook id.
            UIManager.Instance.panelFacebookFriendView.popUpTextMessage.ShowView("Request sent!");
            SocketManager.Instance.SendNotificationToFriend(data.facebookId);
        }
       
    }

    public void OnShowState()
    {
        UIManager.Instance.panelFriendStatsticsView.ShowView(data, imagePlayerProfile.texture);
    }

    public void SetData(FriendStatusData friendData)
    {
        data = friendData;

        // Stats arrive as a JSON string in data. FriendStatsticsView reads them through userData,
        // so this parse must run before that view opens.
        data.userData = JsonConvert.DeserializeObject<UserData>(data.data);

        textFriendName.text = friendData.playerName;
        textXp.text = friendData.level.ToString();
        textFriendStatus.text = ((FriendStatus)friendData.status).ToString();

        // Keeps the list ordered online, then playing, then offline: online rows jump to the top
        // and offline rows drop to the bottom.
        switch ((FriendStatus)friendData.status)
        {
            case FriendStatus.OFFLINE:
                textFriendStatus.color = offlineColor;
                transform.SetAsLastSibling();
                break;

            case FriendStatus.ONLINE:
                textFriendStatus.color = onlineColor;
                transform.SetAsFirstSibling();
                break;

            case FriendStatus.PLAYING:
                textFriendStatus.color = playingColor;
                transform.SetSiblingIndex(GetSiblingIndexForPlayingFriend());
                break;

            default:
                break;
        }

        StartCoroutine(DownloadImage(friendData.imageURL));
    }

    /// <summary>
    /// Returns the index of the first sibling that is playing or offline, which places the row
    /// right after the online block. For example, [online, online, offline] gives 2. If no sibling
    /// matches, the last index is used.
    /// </summary>
    private int GetSiblingIndexForPlayingFriend()
    {
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            Friend friend = transform.parent.GetChild(i).GetComponent<Friend>();
            if(friend.data.status == (int)FriendStatus.PLAYING || friend.data.status == (int)FriendStatus.OFFLINE)
            {
                return i;
            }
        }

        return transform.parent.childCount - 1;
    }

    private IEnumerator DownloadImage(string url)
    {
        if (url != null && !url.Equals(string.Empty))
        {
            WWW www = new WWW(url);
            yield return www;

            // The texture is read before Dispose. The sprite built from it (full rect, centre
            // pivot, 100 pixels per unit) is stored on the data for other views.
            Texture2D t = www.texture;
            www.Dispose();

            imagePlayerProfile.texture = t;
            data.spriteFriendProfile = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f), 100.0f);
        }
        else
        {
            // A null or empty URL shows the default avatar and leaves spriteFriendProfile unset.
            imagePlayerProfile.texture = DataManager.Instance.avatarDefaultSprite.texture;
        }
    }
}
