/*
 * Logs whether subscribing to a notification topic succeeded, together with the message Java
 * returns. It keeps no state.
 */
namespace SydaTec
{
    using UnityEngine;

    public class NotificationSubscribeObserver : AndroidJavaProxy
    {
        public NotificationSubscribeObserver()
            : base("in.co.cc.norreria.network.observers.NotificationSubscribeObserver")
        {
            Debug.Log("NotificationSubscribeObserver constructor");
        }

        public void onTopicSubscribed(bool success, string message)
        {
            Debug.Log("onTopicSubscribed success:" + success + " message:" + message);
        }
    }
}
