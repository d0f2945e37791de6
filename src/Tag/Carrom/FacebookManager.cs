using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Scene-wide singleton: Awake stores this component in Instance. It signs in with Facebook,
    /// reads the player's profile and keeps the ids of the player's Facebook friends.
    /// </summary>
    public class FacebookManager : MonoBehaviour
    {
        public static FacebookManager Instance;

        /// <summary>Filled by GetMe; stays as it was when a GetMe fails.</summary>
        [Header("Facebook Data")]
        public GetMeResponse getMeResponse;
        /// <summary>Ids of the friends who also use the game, filled from /me/friends after each login.</summary>
        public List<string> friendIds = new List<string>();
        /// <summary>The Facebook id of the logged-in player; empty until a login succeeds.</summary>
        public string userID;

        private readonly List<string> readPermissions = new List<string>() { "public_profile", "user_friends" };

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Initializes the SDK if needed, logs in with the read permissions and then fetches the
        /// friend ids. The callback gets true once the login succeeded and the friend list was asked
        /// for; a failed friend list leaves friendIds empty and does not fail the login.
        /// </summary>
        public void Login(Action<bool> onLogin)
        {
            if (FB.IsInitialized)
            {
                LogInWithReadPermissions(onLogin);
            }
            else
            {
                FB.Init(() =>
                {
                    if (FB.IsInitialized)
                    {
                        LogInWithReadPermissions(onLogin);
                    }
                    else
                    {
                        Debug.LogError("Facebook: failed to initialize");
                        onLogin?.Invoke(false);
                    }
                });
            }
        }

        /// <summary>
        /// Reads the player's id, name and picture, and downloads the picture. The callback gets null
        /// when the call fails or the answer cannot be read.
        /// </summary>
        public void GetMe(Action<GetMeResponse> onGetMe)
        {
            if (!FB.IsInitialized || !FB.IsLoggedIn)
            {
                Debug.LogError("Facebook: GetMe needs a logged-in player");
                onGetMe?.Invoke(null);
                return;
            }
            FB.API("/me?fields=id,name,picture", HttpMethod.GET, (result) =>
            {
                GetMeResponse response = null;
                if (IsSuccess(result))
                {
                    try
                    {
                        response = JsonConvert.DeserializeObject<GetMeResponse>(result.RawResult);
                    }
                    catch (JsonException e)
                    {
                        Debug.LogError("Facebook: cannot read /me answer: " + e.Message);
                    }
                }
                else
                {
                    Debug.LogError("Facebook: /me failed: " + (result == null ? "no result" : result.Error));
                }
                if (response != null)
                    StartCoroutine(DownloadPicture(response, onGetMe));
                else
                    onGetMe?.Invoke(null);
            });
        }

        #region Private Methods

        private void LogInWithReadPermissions(Action<bool> onLogin)
        {
            FB.LogInWithReadPermissions(readPermissions, (result) =>
            {
                if (IsSuccess(result) && FB.IsLoggedIn && AccessToken.CurrentAccessToken != null)
                {
                    userID = AccessToken.CurrentAccessToken.UserId;
                    FetchFriends(() => onLogin?.Invoke(true));
                }
                else
                {
                    Debug.LogError("Facebook: login " + (result != null && result.Cancelled ? "cancelled" : "failed: " + (result == null ? "no result" : result.Error)));
                    onLogin?.Invoke(false);
                }
            });
        }

        /// <summary>
        /// Replaces friendIds with the ids from /me/friends (none when the list could not be read).
        /// </summary>
        private void FetchFriends(Action onDone)
        {
            FB.API("/me/friends", HttpMethod.GET, (result) =>
            {
                List<string> ids = new List<string>();
                if (IsSuccess(result))
                {
                    try
                    {
                        JArray data = JObject.Parse(result.RawResult)["data"] as JArray;
                        if (data != null)
                        {
                            foreach (JToken friend in data)
                            {
                                string id = (string)friend["id"];
                                if (!string.IsNullOrEmpty(id)) ids.Add(id);
                            }
                        }
                    }
                    catch (JsonException e)
                    {
                        Debug.LogError("Facebook: cannot read /me/friends answer: " + e.Message);
                    }
                }
                else
                {
                    Debug.LogWarning("Facebook: /me/friends failed: " + (result == null ? "no result" : result.Error));
                }
                friendIds = ids;
                onDone?.Invoke();
            });
        }

        /// <summary>The picture from picture.data.url, as a friend's row downloads a friend's; the url is sent to the server as it is.</summary>
        private IEnumerator DownloadPicture(GetMeResponse response, Action<GetMeResponse> onGetMe)
        {
            WWW www = new WWW(response.picture.data.url);
            yield return www;
            Texture2D t = www.texture;
            www.Dispose();
            response.spritePicture = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f), 100.0f);
            getMeResponse = response;
            onGetMe?.Invoke(response);
        }

        private static bool IsSuccess(IResult result)
        {
            return result != null && string.IsNullOrEmpty(result.Error) && !result.Cancelled && !string.IsNullOrEmpty(result.RawResult);
        }

        #endregion
    }
}
