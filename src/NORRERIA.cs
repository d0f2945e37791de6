using System;
using System.Collections.Generic;
using SydaTec;
using UnityEngine;

/// <summary>
/// The game's door to the phone-side services: analytics events, the network state and rewarded
/// videos. Events go to the SDK's Java analytics class, a dictionary of parameters as two string
/// arrays (keys, values), since the bridge takes arrays but no maps. It lives across scene loads;
/// a second copy destroys itself.
/// </summary>
public class NORRERIA : MonoBehaviour
{
    public static NORRERIA instance;

    private static AndroidJavaClass jcAnalytics = new AndroidJavaClass("com.beltarix.mopub.NORRERIAMoPub$Analytics");
    private static AndroidJavaClass jcUtil = new AndroidJavaClass("com.beltarix.mopub.NORRERIAMoPub$Util");

    /// <summary>The callback of the video being shown; completed once, then dropped.</summary>
    private Action<bool> onVideoDone;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LogEvent(string category, string action)
    {
        jcAnalytics.CallStatic("logEvent", new object[] { category, action });
    }

    public void LogEvent(string category, string action, Dictionary<string, string> parameters)
    {
        jcAnalytics.CallStatic("logEvent", new object[] { category, action, Keys(parameters), Values(parameters) });
    }

    public void LogEvent(string category, Dictionary<string, string> parameters)
    {
        jcAnalytics.CallStatic("logEvent", new object[] { category, Keys(parameters), Values(parameters) });
    }

    public void LogEventByName(string eventName)
    {
        jcAnalytics.CallStatic("logEventByName", new object[] { eventName });
    }

    public bool IsOnline()
    {
        return jcUtil.CallStatic<bool>("isOnline");
    }

    public bool IsVideoAvailable()
    {
        return NORRERIAMoPub.MoPubMediation.isVideoAvailable();
    }

    /// <summary>
    /// Reports the placement to the SDK as a video spot and shows the video. onDone gets true when
    /// the SDK reports the video completed (onVideoAd); a video closed early never calls it, and a
    /// later ShowVideo replaces it.
    /// </summary>
    public void ShowVideo(string placement, Action<bool> onDone)
    {
        onVideoDone = onDone;
        NORRERIAMoPub.MoPubMediation.logSpotIndex(placement, NORRERIAMoPub.MoPubMediation.VIDEO);
        NORRERIAMoPub.MoPubMediation.showMoPubRewardedVideo();
    }

    public void onVideoAd(bool watched)
    {
        Action<bool> done = onVideoDone;
        onVideoDone = null;
        if (done != null)
            done(watched);
    }

    private static string[] Keys(Dictionary<string, string> parameters)
    {
        return parameters == null ? new string[0] : new List<string>(parameters.Keys).ToArray();
    }

    private static string[] Values(Dictionary<string, string> parameters)
    {
        return parameters == null ? new string[0] : new List<string>(parameters.Values).ToArray();
    }
}
