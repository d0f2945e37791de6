// Stand-in for the Java class com.beltarix.mopub.NORRERIAMoPub$MoPubMediation: the ad mediation, with a rewarded video and an interstitial always ready.
using UnityEngine;

namespace Ads
{
    /// <summary>
    /// Answers the game's calls as the SDK would. Showing an ad reports to the listeners that
    /// init was given, at the start of the next frame, in the order the SDK reports: a video
    /// starts, completes and closes; an interstitial is shown and dismissed.
    /// </summary>
    public class MoPubMediationSdk
    {
        private AndroidJavaProxy videoListener;
        private AndroidJavaProxy interstitialListener;

        public void init(AndroidJavaObject activity, AndroidJavaProxy videoListener, AndroidJavaProxy interstitialListener)
        {
            this.videoListener = videoListener;
            this.interstitialListener = interstitialListener;
            Debug.Log("MoPubMediation (stand-in): init");
            Report(videoListener, "onVideoLoaded");
            Report(interstitialListener, "onAdLoaded");
        }

        /// <summary>Started once init has been given its listeners.</summary>
        public bool isMoPubInitialized()
        {
            return videoListener != null;
        }

        public bool isVideoAdAvailable()
        {
            return true;
        }

        public bool isInterstitialAdAvailable()
        {
            return true;
        }

        public void showMoPubRewardedVideo()
        {
            Debug.Log("MoPubMediation (stand-in): rewarded video shown");
            Report(videoListener, "onVideoStarted", "onVideoCompleted", "onVideoClosed");
        }

        public void showMoPubInterstitial()
        {
            Debug.Log("MoPubMediation (stand-in): interstitial shown");
            Report(interstitialListener, "onAdShown", "onAdDismissed");
        }

        public void logSpotIndex(string spotName, int adType)
        {
            Debug.Log("MoPubMediation (stand-in): logSpotIndex " + spotName + " " + adType);
        }

        private static void Report(AndroidJavaProxy listener, params string[] methods)
        {
            if (listener == null)
            {
                Debug.Log("MoPubMediation (stand-in): no listener given to init, nothing reported");
                return;
            }
            Engine.Post(() =>
            {
                foreach (string method in methods)
                    listener.Invoke(method, new object[0]);
            });
        }
    }
}
