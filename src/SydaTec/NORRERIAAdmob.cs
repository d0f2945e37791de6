using UnityEngine;

namespace SydaTec
{
    /// <summary>
    /// The AdMob-era name some screens still call. Its video check is the mediation's
    /// (NORRERIAMoPub); the loyalty claim goes to the SDK's Java loyalty class.
    /// </summary>
    public static class NORRERIAAdmob
    {
        public static class AdMobMediation
        {
            public static bool isVideoAdAvailable()
            {
                return NORRERIAMoPub.MoPubMediation.isVideoAvailable();
            }
        }

        public static class LoyaltyModule
        {
            static AndroidJavaClass jcNz = new AndroidJavaClass("com.beltarix.mopub.NORRERIAMoPub$LoyaltyModule");

            /// <summary>
            /// The SDK answers through the observer's onResponse.
            /// </summary>
            public static void claimGameEvent(string eventCode, ElvivexGameEventClaimObserver observer)
            {
                jcNz.CallStatic("claimGameEvent", new object[] { eventCode, observer });
            }
        }
    }
}
