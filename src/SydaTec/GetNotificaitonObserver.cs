/*
 * Logs whether fetching notifications succeeded, together with the error string the Java observer
 * passes alongside it. It keeps no state.
 */
namespace SydaTec
{
    using UnityEngine;

    public class GetNotificaitonObserver : AndroidJavaProxy
    {
        public GetNotificaitonObserver()
            : base("in.co.cc.norreria.network.observers.GetNotificaitonObserver")
        {
            Debug.Log("GetNotificaitonObserver constructor");
        }

        public void onNotificationFetched(bool success, string error)
        {
            Debug.Log("onNotificationFetched success:" + success + " message:" + error);
        }
    }
}
