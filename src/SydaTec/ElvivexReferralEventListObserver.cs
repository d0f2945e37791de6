/*
 * Builds a map from each referral goal code to whether that goal is achieved, using the Java event
 * list, and logs each pair. The map is local to onResponse and is discarded when the call returns.
 */
namespace SydaTec
{
    using System.Collections.Generic;
    using UnityEngine;

    public class ElvivexReferralEventListObserver : AndroidJavaProxy
    {
        public static string appid;

        public ElvivexReferralEventListObserver()
            : base("com.nz.elvivex.observers.ElvivexReferralEventListObserver")
        {
            Debug.Log("ElvivexReferralEventListObserver constructor");
        }

        public void onResponse(int statusCode, string message, AndroidJavaObject eventList)
        {
            Debug.Log("ReferralEventListObserver onResponse statusCode " + statusCode + " message " + message);

            // The map is created before the status check, so on any non-200 status or empty list
            // it stays empty.
            Dictionary<string, bool> codeList = new Dictionary<string, bool>();

            if (statusCode == 200)
            {
                if (eventList != null && eventList.Call<int>("size") > 0)
                {
                    for (var i = 0; i < eventList.Call<int>("size"); i++)
                    {
                        var code = ElvivexReferralEventListModel.getGoal_code(eventList.Call<AndroidJavaObject>("get", i));
                        var value = ElvivexReferralEventListModel.isIs_goal_achieved(eventList.Call<AndroidJavaObject>("get", i));
                        // Add throws if the same goal code appears twice in the list or if a code
                        // is null, which ends the loop at that element.
                        codeList.Add(code, value);
                        Debug.Log(" i  " + i + "name : " + code + "  value " + value);
                    }
                }
            }


        }
    }
}
