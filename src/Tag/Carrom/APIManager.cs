using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

namespace Tag.Carrom
{
    /// <summary>
    /// The game server's REST calls. Each method is a coroutine that ends by handing the parsed
    /// answer to its callback, or null when the server could not be reached or answered nothing
    /// readable.
    /// </summary>
    public class APIManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the last instance to wake; null until one has.
        /// </summary>
        public static APIManager Instance;

        /// <summary>The server's address, e.g. http://127.0.0.1:5080/, set with the scene's settings.</summary>
        public string serverUrl;

        private void Awake()
        {
            Instance = this;
        }

        public IEnumerator Login(WWWForm form, Action<LoginModel> onDone)
        {
            // serverUrl must end with a slash, because every path is appended without one.
            yield return Send(UnityWebRequest.Post(serverUrl + "api/login", form), onDone);
        }

        public IEnumerator GetUserData(string userId, Action<LoginModel> onDone, string imageURL)
        {
            // Both values are escaped so that characters such as '/' or '&' stay inside their own
            // part of the address. A null userId or imageURL throws ArgumentNullException when the
            // coroutine runs.
            yield return Send(UnityWebRequest.Get(serverUrl + "api/user/" + Uri.EscapeDataString(userId) + "?imageURL=" + Uri.EscapeDataString(imageURL)), onDone);
        }

        public IEnumerator SaveOldUserData(WWWForm form, Action<LoginModel> onDone)
        {
            yield return Send(UnityWebRequest.Post(serverUrl + "api/saveOldUserData", form), onDone);
        }

        public IEnumerator LinkWithFacebookAccount(WWWForm form, Action<LoginModel> onDone)
        {
            yield return Send(UnityWebRequest.Post(serverUrl + "api/linkFacebook", form), onDone);
        }

        /// <summary>Sends the current player data; the callback, if any, learns whether the server kept it.</summary>
        public IEnumerator SaveData(Action<bool> onDone)
        {
            PlayerData playerData = DataManager.Instance.playerData;
            // data is rebuilt from userData before playerData is serialized, so the copy sent
            // carries the current userData as a string.
            playerData.data = JsonConvert.SerializeObject(playerData.userData);
            WWWForm form = new WWWForm();
            form.AddField("player", JsonConvert.SerializeObject(playerData));
            yield return Send<LoginModel>(UnityWebRequest.Post(serverUrl + "api/saveData", form), model =>
            {
                // Gives false both when the server could not be reached and when it answered but
                // did not keep the data.
                onDone?.Invoke(model != null && model.response.status);
            });
        }

        public IEnumerator GetRooms(Action<RoomModel> onDone)
        {
            yield return Send(UnityWebRequest.Get(serverUrl + "api/rooms"), onDone);
        }

        public IEnumerator GetFriendsStatus(Action<FriendsStatusModel> onDone, string friendIds)
        {
            WWWForm form = new WWWForm();
            form.AddField("friendIds", friendIds);
            yield return Send(UnityWebRequest.Post(serverUrl + "api/friendsStatus", form), onDone);
        }

        private IEnumerator Send<T>(UnityWebRequest request, Action<T> onDone) where T : class
        {
            yield return request.SendWebRequest();
            T result = null;
            // A network or HTTP error skips parsing, and the callback gets null.
            if (!request.isNetworkError && !request.isHttpError)
            {
                try
                {
                    // An empty body also parses to null.
                    result = JsonConvert.DeserializeObject<T>(request.downloadHandler.text);
                }
                catch (JsonException e)
                {
                    Debug.LogError("Unreadable answer from " + request.url + ": " + e.Message);
                }
            }
            else
            {
                Debug.LogError(request.url + " : " + request.error);
            }
            // Runs exactly once whether the request failed or not, so every callback must handle
            // null.
            onDone(result);
        }
    }
}
