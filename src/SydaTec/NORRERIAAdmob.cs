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

            public static void sendSMS(string mobileNo, ElvivexSendSMSResponseObserver observer)
            {
                jcNz.CallStatic("sendSMS", new object[] { mobileNo, observer });
            }

            public static void registerUser(string firstName, string lastName, string mobileNo, ElvivexRegisterResponseObserver observer)
            {
                jcNz.CallStatic("registerUser", new object[] { firstName, lastName, mobileNo, observer });
            }

            public static void getPlayerWallet(ElvivexPlayerWalletResponseObserver observer)
            {
                jcNz.CallStatic("getPlayerWallet", new object[] { observer });
            }
        }
    }
}
