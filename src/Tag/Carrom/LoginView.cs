/*
 * Runs the login screen's two sign-in paths, Facebook and guest, up to the point where the next
 * screen is chosen. Each button handler first checks the connection. The Facebook path then goes
 * through FacebookManager login and profile fetch before posting a form. The guest path posts a
 * form directly. Both forms go to APIManager.Login with SaveServerData as the callback, which
 * stores the server's player record and requests room data. OnGetRoomData then opens the main
 * view, or, for a first-time player, records that the sling-shot tutorial was shown and loads the
 * tutorial scene; that flag lives both in PlayerPrefs and in isSlingShotTutorialShown.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    public class LoginView : BaseView
    {
        /// <summary>
        /// Mirrors the PlayerPrefs key of the same name, where 1 means shown and any other value
        /// means not shown.
        /// </summary>
        public bool isSlingShotTutorialShown;

        public LoginView()
        {
        }

        private void Start()
        {
            // Loads the tutorial flag from PlayerPrefs before any login callback can read it.
            Initial_SLING_SHOT_Tutorial();

            Debug.LogError("Where its Attached " + gameObject.name);
        }

        /// <summary>
        /// Every event sent here has category fb_connect, actionName as its action and fb_spot set
        /// to start_game as its one parameter.
        /// </summary>
        private void LogEventForFB(string actionName) {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("fb_spot", "start_game");
            NORRERIA.instance.LogEvent("fb_connect", actionName, dict);
        }

        /// <summary>
        /// Callback of FacebookManager.Login. Failure hides the "Login to FB" process view opened
        /// by onConnctionCheckComplatedFB so the screen is not left blocked.
        /// </summary>
        void OnLogin(bool isSuccess)
        {
            if (isSuccess)
            {
                FacebookManager.Instance.GetMe(OnGetMe);
            }
            else
            {
                LogEventForFB("fb_login_failed");
                UIManager.Instance.processView.HideView();
                PopUp.Instance.messageView.ShowView("Login Failed.");
            }
        }

        /// <summary>
        /// A null profile is handled exactly like a failed Facebook login. Otherwise the form
        /// carries the device id, Facebook id, name, picture URL and the default player data as a
        /// JSON string, and is posted to the same login call and callback as the guest path.
        /// </summary>
        void OnGetMe(GetMeResponse res)
        {
            if (res != null)
            {
                WWWForm form = new WWWForm();
                form.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
                form.AddField("facebookId", res.id);
                form.AddField("playerName", res.name);
                form.AddField("imageURL", res.picture.data.url);
                form.AddField("data", Newtonsoft.Json.JsonConvert.SerializeObject(PlayerData.GetServerDefaultData()));
                StartCoroutine(APIManager.Instance.Login(form, SaveServerData));
            }
            else
            {
                LogEventForFB("fb_login_failed");
                UIManager.Instance.processView.HideView();
                PopUp.Instance.messageView.ShowView("Login Failed.");
            }
        }

        /// <summary>
        /// Shared result handler for both login forms, with three outcomes: accepted, refused by
        /// the server (status false) or no model at all.
        /// </summary>
        void SaveServerData(LoginModel loginModel)
        {
            if (loginModel != null)
            {
                if (loginModel.response.status)
                {
                    CommonUIManager.Instance.panelLoadingView.SetProgress(80);
                    // The whole player record is replaced by the server's. The coin and note
                    // events let listeners refresh their displays from the new values.
                    DataManager.Instance.playerData = loginModel.data;
                    EventManager.RaiseOnCoinChange(loginModel.data.coins);
                    EventManager.RaiseOnNoteChange(loginModel.data.notes);
                    // userData arrives as a JSON string nested in the data field and is
                    // deserialized separately. This must come after the record replacement above,
                    // which would otherwise discard it.
                    DataManager.Instance.playerData.userData = Newtonsoft.Json.JsonConvert.DeserializeObject<UserData>(loginModel.data.data);
                    DataManager.Instance.UserId = loginModel.data._id;
                    // The selected striker is reset to 0 on every successful login.
                    DataManager.Instance.playerData.currentStrikerId = 0;
                    // Login type is decided by whether the server record holds a non-empty
                    // facebookId, not by which button started the login.
                    if (DataManager.Instance.playerData.facebookId != null
                            && !DataManager.Instance.playerData.facebookId.Equals(string.Empty))
                    {
                        DataManager.Instance.playerData.loginType = LoginType.FB;
                        DataManager.Instance.IsLoggedInWithFB = true;
                        LogEventForFB("fb_connect");
                        // The profile picture is taken from the profile FacebookManager cached
                        // during GetMe.
                        EventManager.RaiseOnProfilePicChange(FacebookManager.Instance.getMeResponse.spritePicture);
                    }
                    else
                    {
                        DataManager.Instance.playerData.loginType = LoginType.GUEST;
                        NORRERIA.instance.LogEvent("first_google_play_services", "singin_completed");
                        Dictionary<string, string> dict = new Dictionary<string, string>();
                        dict.Add("select_avatar", "0");
                        NORRERIA.instance.LogEvent("profile_selection", dict);
                        NORRERIA.instance.LogEvent("guest_connect", "guest_connect");
                        EventManager.RaiseOnProfilePicChange(DataManager.Instance.avatarDefaultSprite);
                    }

                    Debug.LogError("CAlling Outside");
                    // The process view stays up here; OnGetRoomData decides what is shown next.
                    RoomManager.Instance.GetRoomData(OnGetRoomData);
                }
                else
                {
                    // The server answered but refused the login. Its own message is shown, and the
                    // progress view and loading panel are closed so the screen does not stay blocked.
                    UIManager.Instance.processView.HideView();
                    UIManager.Instance.panelLoginFailedView.ShowView(loginModel.response.message);
                    CommonUIManager.Instance.panelLoadingView.HideView();
                }
            }
            else
            {
                // A null model means the request produced no usable response, so the screen is
                // unblocked and a generic retry message is shown.
                UIManager.Instance.processView.HideView();
                UIManager.Instance.panelLoginFailedView.ShowView("Unable to fetch your data. Please try again");
                CommonUIManager.Instance.panelLoadingView.HideView();
            }
        }

        /// <summary>
        /// Callback of RoomManager.GetRoomData, reached from both login result handlers.
        /// </summary>
        void OnGetRoomData(bool isSuccess)
        {
            Debug.LogError("When ITs Called" + isSuccess);
            if (isSuccess)
            {
                // Friend status and the Firebase token are sent only after room data loaded
                // successfully.
                UserHandler.Instance.FetchFacebookFriendsStatus();
                SocketManager.Instance.OnFirebaseTokenSend();

                // A missing key reads as 0, so a new install returns false and takes the tutorial
                // branch.
                if (GET_SLING_SHOT_Tutorial())
                {
                    Debug.LogError("IS Tutorial Shown " + isSlingShotTutorialShown);
                    UIManager.Instance.processView.HideView();
                    HideView();
                    UIManager.Instance.mainView.ShowView();
                }
                else {
                    // The flag is saved before the scene loads so the next successful login goes
                    // straight to the main view.
                    SET_SLING_SHOOT_Tutorial(true);
                    GameManager.Instance.LoadTutorialScene();
                }
            }
            else
            {
                PopUp.Instance.messageView.ShowView("Unable to fetch your data. Please try again");
            }
        }


        /// <summary>
        /// When the key is missing it is created as 0 and the field keeps whatever value it already
        /// had; otherwise the field is set from the stored value.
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
        /// Reads PlayerPrefs on every call instead of trusting the field, then brings the field
        /// back in step with it.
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

        /// <summary>
        /// Writes 1 or 0 and updates the field so the stored value and the field agree.
        /// </summary>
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

        /// <summary>
        /// Guest-only variant of SaveServerData. It always sets GUEST, and it neither sets loading
        /// progress nor resets the striker. It reports both failure cases through the popup along
        /// with a guest_login_failed event.
        /// </summary>
        void OnLoginComplete(LoginModel loginModel)
        {
            if (loginModel != null)
            {
                if (loginModel.response.status)
                {
                    DataManager.Instance.playerData = loginModel.data;
                    EventManager.RaiseOnCoinChange(loginModel.data.coins);
                    EventManager.RaiseOnNoteChange(loginModel.data.notes);
                    DataManager.Instance.playerData.userData = Newtonsoft.Json.JsonConvert.DeserializeObject<UserData>(loginModel.data.data);
                    DataManager.Instance.playerData.loginType = LoginType.GUEST;
                    DataManager.Instance.UserId = loginModel.data._id;
                    EventManager.RaiseOnProfilePicChange(DataManager.Instance.avatarDefaultSprite);
                    NORRERIA.instance.LogEvent("first_google_play_services", "singin_completed");
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    dict.Add("select_avatar", "0");
                    NORRERIA.instance.LogEvent("profile_selection", dict);
                    NORRERIA.instance.LogEvent("guest_connect", "guest_connect");
                    Debug.LogError("CAlling");
                    RoomManager.Instance.GetRoomData(OnGetRoomData);
                }
                else
                {
                    UIManager.Instance.processView.HideView();
                    NORRERIA.instance.LogEvent("guest_connect", "guest_login_failed");
                    PopUp.Instance.messageView.ShowView(loginModel.response.message);
                }
            }
            else
            {
                UIManager.Instance.processView.HideView();
                NORRERIA.instance.LogEvent("guest_connect", "guest_login_failed");
                PopUp.Instance.messageView.ShowView("Unable to fetch your data. Please try again");
            }
        }

        /// <summary>
        /// Result of the connection check started by OnFB. The process view opened here is hidden
        /// again by the failure branches further down the Facebook chain.
        /// </summary>
        void onConnctionCheckComplatedFB(bool isSucess)
        {
            if (isSucess)
            {
                UIManager.Instance.processView.ShowView("Login to FB");
                FacebookManager.Instance.Login(OnLogin);
            }
            else
            {
                UIManager.Instance.processView.HideView();
                LogEventForFB("internet_error_message");
                PopUp.Instance.messageView.ShowView("No Internet Connection!");
            }
        }

        /// <summary>
        /// Result of the connection check started by OnGuest. The guest form has no facebookId
        /// field, and it uses the same login call and SaveServerData callback as the Facebook path.
        /// </summary>
        void onConnctionCheckComplatedGust(bool isSucess)
        {
            if (isSucess)
            {
                UIManager.Instance.processView.ShowView("Loading");
                WWWForm form = new WWWForm();
                form.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
                // Each integer Random.Range(0, 10) gives a digit from 0 to 9, so names look like
                // "Guest_0372". With only four digits, two players can get the same name.
                string gusetNameBase = "Guest_" + Random.Range(0, 10) + string.Empty + Random.Range(0, 10)
                                                + string.Empty + Random.Range(0, 10) + string.Empty + Random.Range(0, 10);
                form.AddField("playerName", gusetNameBase);
                // A fixed placeholder string is sent in place of a picture URL.
                form.AddField("imageURL", "GUEST_URL");
                form.AddField("data", Newtonsoft.Json.JsonConvert.SerializeObject(PlayerData.GetServerDefaultData()));
                StartCoroutine(APIManager.Instance.Login(form, SaveServerData));
            }
            else
            {
                UIManager.Instance.processView.HideView();
                NORRERIA.instance.LogEvent("guest_connect", "internet_error_message");
                PopUp.Instance.messageView.ShowView("No Internet Connection!");
            }
        }

        /// <summary>
        /// Button handler: the analytics event and click sound fire before the connection check,
        /// whatever its result.
        /// </summary>
        public void OnFB()
        {
            NORRERIA.instance.LogEventByName("login_fb");
            SoundManager.Instance.PlayButtonSFX();
            ConnectionChecker.Instance.CheckConnection(onConnctionCheckComplatedFB);
        }

        public void OnGuest()
        {
            NORRERIA.instance.LogEventByName("login_guest");
            SoundManager.Instance.PlayButtonSFX();
            ConnectionChecker.Instance.CheckConnection(onConnctionCheckComplatedGust);
        }

        /// <summary>
        /// Sets an absolute scale of 1.1 rather than multiplying the current one, so repeated calls
        /// do not compound; DecreaseScaleMode restores exactly one.
        /// </summary>
        public void IncreaseScale(GameObject obj)
        {
            obj.transform.localScale = Vector3.one * 1.1f;
        }

        public void DecreaseScaleMode(GameObject obj)
        {
            obj.transform.localScale =  Vector3.one;
        }
    }
}
