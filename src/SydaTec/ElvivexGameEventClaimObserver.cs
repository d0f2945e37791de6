/*
 * Logs the outcome of a loyalty game-event claim. On status 200 it logs every event name in the
 * returned list and then the first one again. It logs a separate line for an empty or null list
 * and another for any other status.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexGameEventClaimObserver : AndroidJavaProxy
    {
        public ElvivexGameEventClaimObserver()
            : base("com.nz.elvivex.observers.ElvivexGameEventClaimObserver")
        {
            Debug.Log("ElvivexGameEventClaimObserver constructor");
        }

        public void onResponse(int statusCode, string message, AndroidJavaObject eventModelList)
        {
            Debug.Log("Elvivex Loyalty Claim Response Status Code = " + statusCode + " Message = " + message);

            if (statusCode == 200)
            {
                Debug.Log("Elvivex Claim Status Code = " + statusCode);
                // The null check comes first so size is never called on null. A list of size 0
                // also falls to the Null branch.
                if (eventModelList != null && eventModelList.Call<int>("size") > 0)
                {
                    for (var i = 0; i < eventModelList.Call<int>("size"); i++)
                    {
                        var eventName = ElvivexAppEventListModel.getEvent_name(eventModelList.Call<AndroidJavaObject>("get", i));
                        Debug.Log("ElvivexGameEventClaimObserver - eventName :: " + eventName);
                    }
                    // Index 0 always exists here, because this branch is reached only after size
                    // was seen above 0.
                    Debug.Log("Elvivex Claim Game event Observer" + ElvivexAppEventListModel.getEvent_name(eventModelList.Call<AndroidJavaObject>("get", 0)));
                }
                else
                {
                    Debug.Log("Elvivex Claim Null.");
                }
            }
            else
            {
                Debug.Log("Elvivex Claim Status not 200 : " + statusCode);
            }

        }
    }
}
