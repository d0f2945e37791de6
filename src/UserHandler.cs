/*
 * Drives the start-up login and keeps the signed-in player's social state. InitializeView leads to
 * a connection check, and then DoShowInitialView picks a saved local profile, a Facebook login or
 * a guest login. Each of these ends in SaveServerData, which stores the server player record and
 * asks for room data; OnGetRoomData then opens either the sling-shot tutorial or the main view.
 * The loading bar moves through 10, 30 or 50, 70, 80 and 100 along the way. canSaveOldData, set
 * true only by CheckForOldUser, switches the login calls from fetching the server record to
 * uploading the local one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using Newtonsoft.Json;
using Tag.Carrom;
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using UnityEngine.UI;

public class UserHandler : MonoBehaviour
{
    /// <summary>
    /// Awake assigns this with no check for an existing one, so the last UserHandler to wake is the
    /// one reached through it.
    /// </summary>
    public static UserHandler Instance;

    /// <summary>
    /// OnGetFriendStatus fills this and sets it to null when that fetch fails, so readers must
    /// allow null.
    /// </summary>
    public List<FriendStatusData> friends;

    public PlayerLocalData localData;
    /// <summary>
    /// The challenge now held. While it has a non-empty facebookId, any further challenge is
    /// refused.
    /// </summary>
    public ChallengerModel challengerModel;
    /// <summary>
    /// The friend whose facebookId matches challengerModel, or null when no challenge is held.
    /// </summary>
    public FriendStatusData challenger;

    public bool isSlingShotTutorialShown;

    /// <summary>
    /// False after Awake. CheckForOldUser sets it once a locally saved profile is found, so the
    /// guest and Facebook logins upload that profile instead of only fetching the server one.
    /// </summary>
    private bool canSaveOldData;
    /// <summary>
    /// Fallback value for the saved-profile lookup in CheckForOldUser.
    /// </summary>
    private string oldDataInString = string.Empty;

    /// <summary>
    /// Subscriptions are paired with OnDisable, so a disabled handler stops getting friend and
    /// challenge events and is not subscribed twice when re-enabled.
    /// </summary>
    private void OnEnable()
    {
        EventManager.onFriendStatusChange += EventManager_onFriendStatusChange;
        EventManager.onGetChallenge += EventManager_onGetChallenge;
    }

    private void OnDisable()
    {
        EventManager.onFriendStatusChange -= EventManager_onFriendStatusChange;
        EventManager.onGetChallenge -= EventManager_onGetChallenge;
    }

    private void Awake()
    {
        canSaveOldData = false;
        Instance = this;
        Debug.Log("Attached " + gameObject.name);
    }

    private void OnApplicationQuit()
    {
        SocketManager.Instance.OnRemoveUser();
    }

    public void InitializeView()
    {
        CommonUIManager.Instance.panelLoadingView.ShowView();
        CommonUIManager.Instance.panelLoadingView.SetProgress(10);
        // A player record that already has an _id means login has happened, so the connection
        // check is skipped and the flow continues as if it passed.
        if (DataManager.Instance.playerData == null || string.IsNullOrEmpty(DataManager.Instance.playerData._id))
            ConnectionChecker.Instance.CheckConnection((isSuccess) => { OnConnectionCkeckComplate(isSuccess); });
        else
            OnConnectionCkeckComplate(true);
    }

    public void FetchFacebookFriendsStatus()
    {
        // Only Facebook logins have a friend list. The ids are sent as one JSON string, and the
        // reply lands in OnGetFriendStatus.
        if (DataManager.Instance.playerData.loginType == LoginType.FB)
            StartCoroutine(APIManager.Instance.GetFriendsStatus(OnGetFriendStatus, JsonConvert.SerializeObject(FacebookManager.Instance.friendIds)));
    }

    public void RemoveChallenger()
    {
        challenger = null;
        challengerModel = null;
    }

    private void EventManager_onFriendStatusChange(FriendStatusData data)
    {
        // A failed friend-status fetch leaves no list, and then there is no row to update.
        for (int i = 0; friends != null && i < friends.Count; i++)
        {
            if (friends[i].facebookId.Equals(data.facebookId))
            {
                friends[i].status = data.status;
                Debug.Log("Enter hererr111111111111");
                Debug.Log(UIManager.Instance.panelFacebookFriendView);
                // Uses the same index i in generatedFriends, so the view's rows must be in the
                // same order as friends.
                UIManager.Instance.panelFacebookFriendView.generatedFriends[i].SetData(friends[i]);
                Debug.Log("Enter hererr22222222222222");
                break;
            }
        }
    }

    private void EventManager_onGetChallenge(ChallengerModel data)
    {
        // A challenge is taken only when none is held, and a held one with a null or empty
        // facebookId counts as none.
        if (challengerModel == null || challengerModel.facebookId == null || (challengerModel.facebookId.Equals(string.Empty)))
        {
            challengerModel = data;

            if (Instance.friends != null && Instance.friends.Count > 0)
            {
                // SingleOrDefault throws if two friends share the id.
                challenger = Instance.friends.SingleOrDefault(x => x.facebookId == data.facebookId);

                if (challenger != null)
                {
                    UIManager.Instance.panelChallengeView.ShowView();
                    return;
                }
            }
            // With no such friend no view opens, so the challenge is refused at once and not kept,
            // and the next challenge is heard.
            RemoveChallenger();
            SocketManager.Instance.ManageChallenge(data.facebookId, false);
        }
        else
        {
            SocketManager.Instance.ManageChallenge(data.facebookId, false);
        }
    }


    private void OnConnectionCkeckComplate(bool isSucess)
    {
        // On success the initial-view coroutine and the socket connection start together. On
        // failure the loading view hides, and offline mode opens the main view at panel index 2
        // instead of showing the failure message.
        if (isSucess)
        {
            StartCoroutine(DoShowInitialView());
            SocketManager.Instance.Connect();
        }
        else
        {
            CommonUIManager.Instance.panelLoadingView.HideView();
            if (!GameManager.Instance.isOfflineMode)
                UIManager.Instance.panelLoginFailedView.ShowView("Failed To Connect !");
            else
            {
                CommonUIManager.Instance.SetMainViewDefaultPanelIndex(2);
                UIManager.Instance.mainView.ShowView();
            }
        }
    }

    private void ShowLoginView()
    {
        Debug.LogError("Calling it First ");
        UIManager.Instance.loginView.ShowView();
    }

    private void LoginAsGuest()
    {
        CommonUIManager.Instance.panelLoadingView.SetProgress(70);
        // Without a saved local profile, the server record for the stored UserId is fetched with
        // no picture url; with one, the local profile is uploaded. Both replies go to
        // SaveServerData.
        if (!canSaveOldData)
            StartCoroutine(APIManager.Instance.GetUserData(DataManager.Instance.UserId, (res) =>
        {
            SaveServerData(res);
        }, string.Empty));
        else
            StartCoroutine(APIManager.Instance.SaveOldUserData(GetOldData(), (res) =>
            {
                SaveServerData(res);
            }));
    }

    /// <summary>
    /// Builds the upload of a locally saved profile: plain fields from localData, plus a data field
    /// holding a JSON-serialised UserData with the king, coin, chest, striker and statistics
    /// values. facebookId is added only when non-empty, so the guest path, which passes none, sends
    /// no facebookId.
    /// </summary>
    private WWWForm GetOldData(string facebookId = "")
    {
        WWWForm form = new WWWForm();
        form.AddField("playerName", localData.playerName);
        Debug.Log("Device Id : " + SystemInfo.deviceUniqueIdentifier);
        form.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
        if (!facebookId.Equals(string.Empty))
            form.AddField("facebookId", facebookId);
        form.AddField("level", localData.playerLevel);
        form.AddField("xp", localData.playerExperience);
        form.AddField("imageURL", localData.imgUrl);
        form.AddField("coins", localData.coin);
        form.AddField("notes", localData.notes);
        UserData data = new UserData();
        data.pocketedKing = localData.pocketedKing;
        data.pocketedCoins = localData.pocketedCoins;
        data.currentChestId = localData.currentChestId;
        data.ownedStriker = localData.ownedStriker;
        data.statistics = localData.statistics;
        form.AddField("data", JsonConvert.SerializeObject(data));
        Debug.Log("DATA To SEND : " + JsonConvert.SerializeObject(localData));
        Debug.Log("User Data : " + JsonConvert.SerializeObject(data));
        return form;
    }

    private void LoginWithFB()
    {
        FacebookManager.Instance.Login((isSuccess) =>
        {
            OnLogin(isSuccess);
        });
    }

    private void OnLogin(bool isSuccess)
    {
        // Success moves the bar to 50 and asks Facebook for the profile. Failure shows the error
        // and hides the loading view.
        if (isSuccess)
        {
            CommonUIManager.Instance.panelLoadingView.SetProgress(50);
            FacebookManager.Instance.GetMe((res) =>
            {
                OnGetMe(res);
            });
        }
        else
        {
            UIManager.Instance.panelLoginFailedView.ShowView("Unable to login with your Facebook account");
            CommonUIManager.Instance.panelLoadingView.HideView();
        }
    }

    private void OnGetMe(GetMeResponse res)
    {
        if (res != null)
        {
            CommonUIManager.Instance.panelLoadingView.SetProgress(70);
            // Makes the same choice as LoginAsGuest, but the Facebook picture url goes with the
            // fetch and the Facebook id goes with the upload.
            if (!canSaveOldData)
                StartCoroutine(APIManager.Instance.GetUserData(DataManager.Instance.UserId, (respose) =>
            {
                SaveServerData(respose);
            }, res.picture.data.url));
            else
                StartCoroutine(APIManager.Instance.SaveOldUserData(GetOldData(res.id), (response) =>
                {
                    SaveServerData(response);
                }));
        }
        else
        {
            UIManager.Instance.panelLoginFailedView.ShowView("Login Failed");
            CommonUIManager.Instance.panelLoadingView.HideView();
        }
    }

    private void SaveServerData(LoginModel loginModel)
    {
        // The process view is hidden before any check, so it closes on every outcome.
        UIManager.Instance.processView.HideView();
        if (loginModel != null)
        {
            if (loginModel.response.status)
            {
                CommonUIManager.Instance.panelLoadingView.SetProgress(80);
                DataManager.Instance.playerData = loginModel.data;
                EventManager.RaiseOnCoinChange(loginModel.data.coins);
                EventManager.RaiseOnNoteChange(loginModel.data.notes);
                // currentStrikerId is copied from DataManager onto the new record, and userData is
                // parsed from the JSON string in data.
                DataManager.Instance.playerData.currentStrikerId = DataManager.Instance.currentStrikerId;
                DataManager.Instance.playerData.userData = JsonConvert.DeserializeObject<UserData>(loginModel.data.data);
                DataManager.Instance.UserId = loginModel.data._id;
                // The login type comes from whether the server record has a non-empty facebookId,
                // not from which login path ran. The Facebook picture comes from FacebookManager's
                // last GetMe response.
                if (DataManager.Instance.playerData.facebookId != null && (!DataManager.Instance.playerData.facebookId.Equals(string.Empty)))
                {
                    DataManager.Instance.playerData.loginType = LoginType.FB;
                    DataManager.Instance.IsLoggedInWithFB = true;
                    EventManager.RaiseOnProfilePicChange(FacebookManager.Instance.getMeResponse.spritePicture);
                }
                else
                {
                    DataManager.Instance.playerData.loginType = LoginType.GUEST;
                    EventManager.RaiseOnProfilePicChange(DataManager.Instance.avatarDefaultSprite);
                }
                // Login continues only once room data has loaded.
                RoomManager.Instance.GetRoomData((isSuccess) =>
                {
                    OnGetRoomData(isSuccess);
                });
            }
            else
            {
                UIManager.Instance.panelLoginFailedView.ShowView(loginModel.response.message);
                CommonUIManager.Instance.panelLoadingView.HideView();
            }
        }
        else
        {
            UIManager.Instance.panelLoginFailedView.ShowView("Unable to fetch your data. Please try again");
            CommonUIManager.Instance.panelLoadingView.HideView();
        }
    }

    private void OnGetRoomData(bool isSuccess)
    {
        if (isSuccess)
        {
            CommonUIManager.Instance.panelLoadingView.SetProgress(100);
            FetchFacebookFriendsStatus();
            SocketManager.Instance.OnFirebaseTokenSend();

            // The tutorial flag is set before the tutorial scene loads, so the tutorial runs only
            // on the first successful login, and that path does not call OnLoginComplete.
            if (GET_SLING_SHOT_Tutorial())
            {
                OnLoginComplete();
            }
            else
            {
                SET_SLING_SHOOT_Tutorial(true);
                GameManager.Instance.LoadTutorialScene();
            }

        }
        else
        {
            UIManager.Instance.panelLoginFailedView.ShowView(string.Empty);
            CommonUIManager.Instance.panelLoadingView.HideView();
        }
    }

    /// <summary>
    /// When the key is missing it writes 0 and leaves isSlingShotTutorialShown as it was. Otherwise
    /// it mirrors the stored value into the field, with 1 as true and anything else as false.
    /// </summary>
    public void Initial_SLING_SHOT_Tutorial()
    {
        if (PlayerPrefs.HasKey("isSlingShotTutorialShown"))
        {
            if (PlayerPrefs.GetInt("isSlingShotTutorialShown") == 1)
            {
                isSlingShotTutorialShown = true;
            }
            else
            {
                isSlingShotTutorialShown = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("isSlingShotTutorialShown", 0);
        }
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a device with no saved flag counts as not
    /// shown.
    /// </summary>
    public bool GET_SLING_SHOT_Tutorial()
    {
        if (PlayerPrefs.GetInt("isSlingShotTutorialShown") == 1)
        {
            isSlingShotTutorialShown = true;
            Debug.LogError("IS Tutorial Shown " + isSlingShotTutorialShown);
        }
        else
        {
            isSlingShotTutorialShown = false;
            Debug.LogError("IS Tutorial Shown " + isSlingShotTutorialShown);
        }
        return isSlingShotTutorialShown;
    }


    public void SET_SLING_SHOOT_Tutorial(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt("isSlingShotTutorialShown", 1);
        }
        else
        {
            PlayerPrefs.SetInt("isSlingShotTutorialShown", 0);
        }
        isSlingShotTutorialShown = value;
    }

    private void OnLoginComplete()
    {
        CommonUIManager.Instance.panelLoadingView.HideView();

        // An active game mode that controls its own view takes over; otherwise the main view
        // opens.
        if (GameManager.Instance.currentGameMode != null && GameManager.Instance.currentGameMode.isViewControlByMe)
            GameManager.Instance.currentGameMode.ControlView();
        else
            UIManager.Instance.mainView.ShowView();
    }

    private void OnGetFriendStatus(FriendsStatusModel friendStatusModel)
    {
        // A null reply and a false status both leave friends null. The fetched event is raised in
        // every case, so listeners can refresh.
        if (friendStatusModel != null)
            if (friendStatusModel.response.status)
                friends = friendStatusModel.data;
            else
                friends = null;
        else
            friends = null;
        EventManager.RaiseOnFacebookFriendFetched();
    }

    private void CheckForOldUser()
    {
        // Key PD holds the locally saved profile as JSON. When it is empty there is no such
        // profile, and the login view is shown so the player can choose.
        string json = PlayerPrefs.GetString("PD", oldDataInString);
        Debug.Log("JSON : " + json);
        if (string.IsNullOrEmpty(json))
        {
            CommonUIManager.Instance.panelLoadingView.HideView();
            UIManager.Instance.loginView.ShowView();
        }
        else
        {
            localData = Utility.DeserializeObject<PlayerLocalData>(json);
            // Only the FB and GUEST types start a login. Both set canSaveOldData first, so the
            // saved profile is uploaded.
            if (localData.loginType == LoginType.FB)
            {
                CommonUIManager.Instance.panelLoadingView.ShowView();
                CommonUIManager.Instance.panelLoadingView.SetProgress(30);
                canSaveOldData = true;
                LoginWithFB();
            }
            else if (localData.loginType == LoginType.GUEST)
            {
                CommonUIManager.Instance.panelLoadingView.ShowView();
                CommonUIManager.Instance.panelLoadingView.SetProgress(30);
                canSaveOldData = true;
                LoginAsGuest();
            }
        }
    }

    private IEnumerator DoShowInitialView()
    {
        // Waits until DataManager exists, then one extra frame, before reading its UserId.
        while (DataManager.Instance == null)
            yield return null;
        yield return null;
        // An empty UserId means no server account is known, so the locally saved profile decides
        // the next step.
        if (DataManager.Instance.UserId.Equals(string.Empty))
        {
            CheckForOldUser();
        }
        else
        {
            // A known UserId without a loaded player record needs a fresh login: Facebook when
            // that flag is set, guest otherwise. A record with an _id goes straight to
            // OnLoginComplete.
            if (DataManager.Instance.playerData == null || DataManager.Instance.playerData._id == null || DataManager.Instance.playerData._id.Equals(string.Empty))
            {
                if (DataManager.Instance.IsLoggedInWithFB)
                {
                    if (string.IsNullOrEmpty(FacebookManager.Instance.userID) || string.IsNullOrEmpty(DataManager.Instance.playerData._id))
                    {
                        CommonUIManager.Instance.panelLoadingView.ShowView();
                        CommonUIManager.Instance.panelLoadingView.SetProgress(30);
                        LoginWithFB();
                    }
                    else
                    {
                        OnLoginComplete();
                    }
                }
                else
                {
                    CommonUIManager.Instance.panelLoadingView.ShowView();
                    CommonUIManager.Instance.panelLoadingView.SetProgress(50);
                    LoginAsGuest();
                }
            }
            else
            {
                OnLoginComplete();
            }
        }
    }
}
