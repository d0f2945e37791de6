/*
 * Receives the result of claiming a game event by mobile number and logs the message. On status
 * 200 with a non-empty list, it reads the event id of each element.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexGameEventClaimByMobileNoObserver : AndroidJavaProxy
    {
        public ElvivexGameEventClaimByMobileNoObserver()
            : base("com.nz.elvivex.observers.ElvivexGameEventClaimByMobileNoObserver")
        {
            Debug.Log("ElvivexGameEventClaimByMobileNoObserver constructor");
        }

        public void onResponse(int statusCode, string message, AndroidJavaObject modelList)
        {
            Debug.Log("Message ElvivexGameEventClaimByMobileNoObserver " + message);
            // The status code itself is not logged, so a failed claim shows only its message.
            if (statusCode == 200)
            {
                // The null check comes first, so size is never called on a null list.
                if (modelList != null && modelList.Call<int>("size") > 0)
                {
                    for (var i = 0; i < modelList.Call<int>("size"); i++)
                    {
                        string eventId = ElvivexAppEventListModel.getEvent_id(modelList.Call<AndroidJavaObject>("get", i));
                    }
                }
            }
        }
    }
}
