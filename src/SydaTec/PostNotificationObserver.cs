/*
 * Logs whether pushing a notification succeeded and the message Java returns with it. It keeps no
 * state.
 */
namespace SydaTec
{
    using UnityEngine;

    public class PostNotificationObserver : AndroidJavaProxy
    {
        public PostNotificationObserver()
            : base("in.co.cc.norreria.network.observers.PostNotificationObserver")
        {
            Debug.Log("PostNotificationObserver constructor");
        }

        public void onNotificationPushed(bool success, string message)
        {
            Debug.Log("onNotificationPushed success:" + success + " message:" + message);
        }
    }
}
