// Stand-in for the Java class com.beltarix.mopub.NORRERIAMoPub$Util: permissions (all granted) and the network state
// (online unless a test takes the phone offline).
using UnityEngine;

namespace Ads
{
    public class UtilSdk
    {
        public bool online = true;

        /// <summary>The permission dialog is the phone's; nothing shows here.</summary>
        public void setPermissionDialog(bool state)
        {
        }

        /// <summary>Every permission counts as granted: the observer is told at once.</summary>
        public void askPermission(AndroidJavaObject activity, AndroidJavaProxy observer)
        {
            Debug.Log("Util (stand-in): askPermission, all granted");
            observer.Invoke("onAskPermission", new object[0]);
        }

        public bool isOnline()
        {
            return online;
        }
    }
}
