using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace Tag.Carrom
{
    /// <summary>
    /// Checks that the game server can be reached: any HTTP answer counts as connected, only a
    /// failed connection does not.
    /// </summary>
    public class ConnectionChecker : MonoBehaviour
    {
        public static ConnectionChecker Instance;

        private void Awake()
        {
            Instance = this;
        }

        public void CheckConnection(Action<bool> onChecked)
        {
            StartCoroutine(DoCheckConnection(onChecked));
        }

        private IEnumerator DoCheckConnection(Action<bool> onChecked)
        {
            UnityWebRequest request = UnityWebRequest.Get(APIManager.Instance.serverUrl);
            yield return request.SendWebRequest();
            onChecked(!request.isNetworkError);
        }
    }
}
