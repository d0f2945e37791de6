/*
 * Logs whether unsubscribing from a notification topic succeeded, together with the message Java
 * returns. It keeps no state.
 */
namespace SydaTec
{
    using UnityEngine;

    public class NotificationUnSubscribeObserver : AndroidJavaProxy
    {
        public NotificationUnSubscribeObserver()
            : base("in.co.cc.norreria.network.observers.NotificationUnSubscribeObserver")
        {
            Debug.Log("NotificationUnSubscribeObserver constructor");
        }

        public void onTopicUnSubscribed(bool success, string message)
        {
            Debug.Log("onTopicUnSubscribed success:" + success + " message:" + message);
        }
    }
}
