/*
 * Logs the type and sender id of each incoming push notification that Java passes to this
 * listener. It keeps no state.
 */
namespace SydaTec
{
    using UnityEngine;

    public class GCMListener : AndroidJavaProxy
    {
        public GCMListener()
            : base("in.co.cc.norreria.gcm.GCMListener")
        {
            Debug.Log("GCMListener constructor");
        }

        public void onNotificationRecieved(string type, string senderId, AndroidJavaObject bundle)
        {
            Debug.Log("GCMListener type:" + type + " senderId:" + senderId);
        }
    }
}
