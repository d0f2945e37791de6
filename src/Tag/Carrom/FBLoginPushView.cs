/*
 * Links the player's account to Facebook through a chain of callbacks: a connection check, a
 * Facebook login, a profile fetch, then a server request whose result replaces the locally held
 * player data. Each failure closes the process view, this pop-up and the settings view through
 * HideAllOtherView, then shows a message; some failure branches also log an event. On success the
 * new data is broadcast through EventManager, and a loading panel with randomized progress runs
 * before the views close. All analytics go through LogEventForFB.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using Debug = Tag.Carrom.CarromDebug;

namespace Tag.Carrom
{
    public class FBLoginPushView : BaseView
    {
        public override void HideView()
        {
            // base.HideView runs only while active, but the sound and "close" event are sent on
            // every call; HideAllOtherView hides the pop-up without them.
            if(gameObject.activeSelf)
                base.HideView();
            SoundManager.Instance.PlayButtonSFX();

            LogEventForFB("close");
        }
        #region Private Methods

        /// <summary>
        /// On success the process view stays up with its login message until HideAllOtherView
        /// closes it, either on a later failure or after the loading panel finishes.
        /// </summary>
        private void OnConnctionCheckComplatedFB(bool isSucess)
        {
            if(isSucess)
            {
                UIManager.Instance.processView.ShowView("Login to FB");
                FacebookManager.Instance.Login(OnLogin);
            }
            else
            {
                UIManager.Instance.processView.HideView();
                LogEventForFB("internet_error_message");
                HideAllOtherView();
                PopUp.Instance.messageView.ShowView("No Internet Connection!", null);
            }
        }
        /// <summary>
        /// Every event is sent under "fb_connect" with the given action name and a fixed fb_spot of
        /// "in_game".
        /// </summary>
        private void LogEventForFB(string actionName)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("fb_spot", "in_game");
            NORRERIA.instance.LogEvent("fb_connect", actionName, parameters);
        }

        /// <summary>
        /// Calls base.HideView directly rather than the override, so closing from here sends no
        /// button sound and no "close" event.
        /// </summary>
        private void HideAllOtherView()
        {
            UIManager.Instance.processView.HideView();
            base.HideView();
            PopUp.Instance.settingView.HideView();
        }
        private void OnLogin(bool isSuccess)
        {
            if(isSuccess)
            {
                FacebookManager.Instance.GetMe(OnGetMe);
            }
            else
            {
                LogEventForFB("fb_login_failed");
                HideAllOtherView();
                PopUp.Instance.messageView.ShowView("Login Failed.", null);
            }
        }
        /// <summary>
        /// A null response means the profile fetch failed; otherwise the Facebook id, device id,
        /// name and picture url are posted to link the account.
        /// </summary>
        private void OnGetMe(GetMeResponse res)
        {
            if(res != null)
            {
                WWWForm form = new WWWForm();
                form.AddField("facebookId", res.id);
                form.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
                form.AddField("playerName", res.name);
                form.AddField("imageURL", res.picture.data.url);

                // The request runs as a coroutine on this component, and SaveServerData receives
                // its parsed result.
                StartCoroutine(APIManager.Instance.LinkWithFacebookAccount(form, SaveServerData));
            }
            else
            {
                LogEventForFB("fb_login_failed");
                HideAllOtherView();                
                PopUp.Instance.messageView.ShowView("Login Failed.", null);
            }

        }
        private void SaveServerData(LoginModel loginModel)
        {
            if(loginModel != null)
            {
                if(loginModel.response.status)
                {
                    // This compares against the stored id before the id is overwritten below, so
                    // the note view with 5 appears only when the server returns the same user
                    // already stored.
                    if(DataManager.Instance.UserId == loginModel.data._id)
                    {
                        PopUp.Instance.rewardPopUpView.ShowNoteView(5);

                    }
                    DataManager.Instance.UserId = loginModel.data._id;
                    // playerData is replaced as a whole; its userData is then parsed from the JSON
                    // string in data.data, and the login type is set to FB.
                    DataManager.Instance.playerData = loginModel.data;
                    DataManager.Instance.playerData.userData = JsonConvert.DeserializeObject<UserData>(loginModel.data.data);
                    DataManager.Instance.playerData.loginType = LoginType.FB;
                    DataManager.Instance.IsLoggedInWithFB = true;

                    // Listeners refresh notes, coins and the profile picture; the picture comes
                    // from the GetMe response that FacebookManager holds.
                    EventManager.RaiseOnNoteChange(loginModel.data.notes);
                    EventManager.RaiseOnCoinChange(loginModel.data.coins);
                    EventManager.RaiseOnProfilePicChange(FacebookManager.Instance.getMeResponse.spritePicture); 
                    LogEventForFB("fb_connect");
                    UserHandler.Instance.FetchFacebookFriendsStatus();
                    StartCoroutine(WaitForSomeTime());
                }
                else
                {
                    // The server answered but refused the link, so its own message is shown.
                    HideAllOtherView();
                    PopUp.Instance.messageView.ShowView(loginModel.response.message, null);
                }
            }
            else
            {
                HideAllOtherView();
                PopUp.Instance.messageView.ShowView("Unable to fetch your data. Please try again", null);
            }

        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Starts the whole chain; the connection check calls OnConnctionCheckComplatedFB with the
        /// result.
        /// </summary>
        public void OnFacebook()
        {
            SoundManager.Instance.PlayButtonSFX();
            ConnectionChecker.Instance.CheckConnection(OnConnctionCheckComplatedFB);
        }

        #endregion
        #region Coroutines

        /// <summary>
        /// Progress starts at 10 and grows by 20 to 39 per step (the int Random.Range excludes its
        /// max), with a wait of 1 or 2 seconds. For example, 10 gives 35, 70, 98 and then 130,
        /// which ends the loop, so a value over 100 can be shown before the final 100.
        /// </summary>
        IEnumerator WaitForSomeTime()
        {
            int counter = 10;
            CommonUIManager.Instance.panelLoadingView.ShowView();

            // The striker id is reset before the striker and shop views refresh from the new
            // player data.
            DataManager.Instance.playerData.currentStrikerId = 0;

            SocketManager.Instance.OnFirebaseTokenSend();

            UIManager.Instance.strikerPurchaseView.RefreshStrikers();
            UIManager.Instance.shopView.Init();
            while(counter < 100)
            {
                counter = counter + UnityEngine.Random.Range(20,40);
                CommonUIManager.Instance.panelLoadingView.SetProgress(counter);
                yield return new WaitForSeconds(UnityEngine.Random.Range(1,3));
            }

            CommonUIManager.Instance.panelLoadingView.SetProgress(100);
            CommonUIManager.Instance.panelLoadingView.HideView();

            // Views close only after the loading panel is hidden.
            HideAllOtherView();
        }
        #endregion

    }
}
