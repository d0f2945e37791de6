// Stand-in for the Java class com.beltarix.mopub.NORRERIAMoPub$Analytics: each event is written as one log line.
using System.Collections.Generic;
using UnityEngine;

namespace Ads
{
    /// <summary>
    /// Parameters come as two arrays of equal length, keys and values, as the game hands them to
    /// Java.
    /// </summary>
    public class AnalyticsSdk
    {
        public void logEvent(string category, string action)
        {
            Debug.Log("Analytics (stand-in): " + category + " " + action);
        }

        public void logEvent(string category, string action, string[] keys, string[] values)
        {
            Debug.Log("Analytics (stand-in): " + category + " " + action + " " + Format(keys, values));
        }

        public void logEvent(string category, string[] keys, string[] values)
        {
            Debug.Log("Analytics (stand-in): " + category + " " + Format(keys, values));
        }

        public void logEventByName(string name)
        {
            Debug.Log("Analytics (stand-in): " + name);
        }

        private static string Format(string[] keys, string[] values)
        {
            var pairs = new List<string>();
            for (int i = 0; keys != null && i < keys.Length; i++)
                pairs.Add(keys[i] + "=" + (values != null && i < values.Length ? values[i] : null));
            return "{" + string.Join(", ", pairs) + "}";
        }
    }
}
