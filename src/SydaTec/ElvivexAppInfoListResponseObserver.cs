/*
 * Handles the app info response from the Java loyalty SDK. It logs the status and message. For
 * status 200 with a non-empty events list, it walks that list and reads each event's fields
 * through the static ElvivexAppEventListModel getters.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexAppInfoListResponseObserver : AndroidJavaProxy
    {
        public ElvivexAppInfoListResponseObserver()
            : base("com.nz.elvivex.observers.ElvivexAppInfoListResponseObserver")
        {
            Debug.Log("ElvivexAppInfoListResponseObserver constructor");
        }

        public void onResponse(int statusCode, string message, AndroidJavaObject appInfoList, AndroidJavaObject eventsList)
        {
            Debug.Log("Message ElvivexAppInfoListResponseObserver " + message + "   " + statusCode);

            // Any status other than 200 ends the call after the first log line.
            if (statusCode == 200)
            {
                // The ternary keeps size from being called on a null eventsList, so a null list
                // logs False and 0.
                Debug.Log(" ElvivexAppInfoListResponseObserver " + (eventsList != null) + "    " + (eventsList != null ? eventsList.Call<int>("size") : 0));
                if (eventsList != null && eventsList.Call<int>("size") > 0)
                {
                    // The loop re-reads size through JNI on each pass, and every field getter
                    // fetches element i again with its own get call.
                    for (var i = 0; i < eventsList.Call<int>("size"); i++)
                    {
                        string event_id = ElvivexAppEventListModel.getEvent_id(eventsList.Call<AndroidJavaObject>("get", i));
                        string app_id = ElvivexAppEventListModel.getApp_id(eventsList.Call<AndroidJavaObject>("get", i));
                        string event_name = ElvivexAppEventListModel.getEvent_name(eventsList.Call<AndroidJavaObject>("get", i));
                        string event_code = ElvivexAppEventListModel.getEvent_code(eventsList.Call<AndroidJavaObject>("get", i));
                        string display_name = ElvivexAppEventListModel.getDisplay_name(eventsList.Call<AndroidJavaObject>("get", i));
                        string event_type = ElvivexAppEventListModel.getEvent_type(eventsList.Call<AndroidJavaObject>("get", i));
                        string points = ElvivexAppEventListModel.getPoints(eventsList.Call<AndroidJavaObject>("get", i));
                    }
                }
            }
        }
    }
}
