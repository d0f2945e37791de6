using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Tag.Carrom
{
    /// <summary>
    /// The Facebook friends who play: a row for each friend the server knows, in the order of
    /// UserHandler.friends.
    /// </summary>
    public class FacebookFriendsView : BaseView
    {
        public Friend prefabFriend;
        public Transform content;
        public List<Friend> generatedFriends = new List<Friend>();
        public PopUpTextMessage popUpTextMessage;

        /// <summary>The rows follow the friends fetched, and are made again in each new menu scene.</summary>
        [RuntimeInitializeOnLoadMethod]
        private static void ListenForFriends()
        {
            EventManager.onFacebookFriendFetched -= OnFriendsChanged;
            EventManager.onFacebookFriendFetched += OnFriendsChanged;
            SceneManager.sceneLoaded -= OnSceneLoaded;
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        /// <summary>The rows are made again when shown (as a view or as the main view's panel), as a hidden row cannot download its picture.</summary>
        private void OnEnable()
        {
            OnFriendsChanged();
        }

        private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            OnFriendsChanged();
        }

        private static void OnFriendsChanged()
        {
            if (UIManager.Instance != null && UserHandler.Instance != null)
                UIManager.Instance.panelFacebookFriendView.GenerateFriends(UserHandler.Instance.friends);
        }

        public void GenerateFriends(List<FriendStatusData> friends)
        {
            foreach (Friend row in generatedFriends)
                Destroy(row.gameObject);
            generatedFriends.Clear();
            foreach (FriendStatusData friend in friends ?? new List<FriendStatusData>())
            {
                Friend row = Instantiate(prefabFriend, content);
                row.SetData(friend);
                generatedFriends.Add(row);
            }
        }
    }
}
