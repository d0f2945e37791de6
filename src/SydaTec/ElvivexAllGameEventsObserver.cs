/*
 * Handles the list of game events that the Java loyalty SDK returns. It logs the status and
 * message. When the status is 200 and the list is non-empty, it walks the Java list and reads each
 * event's fields through the static ElvivexAppEventListModel getters.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexAllGameEventsObserver : AndroidJavaProxy
    {
        public ElvivexAllGameEventsObserver()
            : base("com.nz.elvivex.observers.ElvivexAllGameEventsObserver")
        {
            Debug.Log("ElvivexAllGameEventsObserver constructor");
        }

        public void onResponse(int statusCode, string message, AndroidJavaObject eventModelList)
        {
            Debug.Log("Message ElvivexAllGameEventsObserver " + message + "   " + statusCode);

            // Any status other than 200 ends the call after the first log line, whatever the list
            // holds.
            if (statusCode == 200)
            {
                // The ternary keeps size from being called on a null list, so a null list logs
                // False and 0.
                Debug.Log(" ElvivexAllGameEventsObserver " + (eventModelList != null) + "    " + (eventModelList != null ? eventModelList.Call<int>("size") : 0));
                if (eventModelList != null && eventModelList.Call<int>("size") > 0)
                {
                    // The loop re-reads size through JNI on every pass and calls get(i) again for
                    // each field, so each element is fetched seven times.
                    for (var i = 0; i < eventModelList.Call<int>("size"); i++)
                    {
                        string event_id = ElvivexAppEventListModel.getEvent_id(eventModelList.Call<AndroidJavaObject>("get", i));
                        string app_id = ElvivexAppEventListModel.getApp_id(eventModelList.Call<AndroidJavaObject>("get", i));
                        string event_name = ElvivexAppEventListModel.getEvent_name(eventModelList.Call<AndroidJavaObject>("get", i));
                        string event_code = ElvivexAppEventListModel.getEvent_code(eventModelList.Call<AndroidJavaObject>("get", i));
                        string display_name = ElvivexAppEventListModel.getDisplay_name(eventModelList.Call<AndroidJavaObject>("get", i));
                        string event_type = ElvivexAppEventListModel.getEvent_type(eventModelList.Call<AndroidJavaObject>("get", i));
                        string points = ElvivexAppEventListModel.getPoints(eventModelList.Call<AndroidJavaObject>("get", i));
                    }
                }
            }
        }
    }
}
