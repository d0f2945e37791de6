/*
 * Logs the result of toggling notifications: the success flag, the resulting enabled state and the
 * message Java sends back.
 */
namespace SydaTec
{
    using UnityEngine;

    public class NotificationToggleListener : AndroidJavaProxy
    {
        public NotificationToggleListener()
            : base("in.co.cc.norreria.network.observers.NotificationToggleListener")
        {
            Debug.Log("NotificationToggleListener constructor");
        }

        public void onNotificationToggle(bool success, bool isEnable, string message)
        {
            Debug.Log("onNotificationToggle success:" + success + " isEnable " + isEnable + " message:" + message);
        }
    }
}
