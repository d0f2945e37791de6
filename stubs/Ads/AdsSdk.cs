// Stand-in for the ad and analytics Java SDK as a whole (com.beltarix.mopub.NORRERIAMoPub's nested classes) and Unity's com.unity3d.player.UnityPlayer: Register() puts this folder's stand-ins behind the Android bridge.
using UnityEngine;

namespace Ads
{
    public static class AdsSdk
    {
        public const string MoPubMediationClass = "com.beltarix.mopub.NORRERIAMoPub$MoPubMediation";
        public const string UtilClass = "com.beltarix.mopub.NORRERIAMoPub$Util";
        public const string AnalyticsClass = "com.beltarix.mopub.NORRERIAMoPub$Analytics";
        public const string UnityPlayerClass = "com.unity3d.player.UnityPlayer";
        public const string LoyaltyClass = "com.beltarix.mopub.NORRERIAMoPub$LoyaltyModule";

        /// <summary>
        /// Registers a fresh stand-in under each Java class name; call it before the game first
        /// touches the SDK. Calling it again starts over (no ad listeners kept).
        /// </summary>
        public static UtilSdk Util { get; private set; }

        public static void Register()
        {
            Util = new UtilSdk();
            AndroidJavaObject.Register(MoPubMediationClass, new MoPubMediationSdk());
            AndroidJavaObject.Register(UtilClass, Util);
            AndroidJavaObject.Register(AnalyticsClass, new AnalyticsSdk());
            AndroidJavaObject.Register(UnityPlayerClass, new UnityPlayerSdk());
            AndroidJavaObject.Register(LoyaltyClass, new LoyaltySdk());
        }
    }
}
