/*
 * Logs the result of a loyalty event debit. For status 200 it logs each returned event name and
 * then the first one again. Otherwise it logs a line for an empty or null list, or a line with the
 * failing status.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexLoyaltyEventDebitObserver : AndroidJavaProxy
    {
        public ElvivexLoyaltyEventDebitObserver()
            : base("com.nz.elvivex.observers.ElvivexLoyaltyEventDebitObserver")
        {
            Debug.Log("ElvivexLoyaltyEventDebitObserver constructor");
        }

        public void onResponse(int statusCode, string message, AndroidJavaObject modelList)
        {
            Debug.Log("ElvivexLoyaltyEventDebitObserver Status Code = " + statusCode + " Message = " + message);

            // Equals(200) on an int compares by value, the same as ==.
            if (statusCode.Equals(200))
            {
                // The null check comes first, so size is never called on a null list. An empty
                // list goes to the Null branch.
                if (modelList != null && modelList.Call<int>("size") > 0)
                {
                    for (var i = 0; i < modelList.Call<int>("size"); i++)
                    {
                        Debug.Log("getEvent_name - " + ElvivexAppEventListModel.getEvent_name(modelList.Call<AndroidJavaObject>("get", i)));
                    }
                    // Index 0 exists here because this branch requires size above 0.
                    Debug.Log("Elvivex Debit Game event Observer" + ElvivexAppEventListModel.getEvent_name(modelList.Call<AndroidJavaObject>("get", 0)));
                }
                else
                {
                    Debug.Log("Elvivex Debit Null.");
                }
            }
            else
            {
                Debug.Log("Elvivex Claim Status not 200 : " + statusCode);
            }
        }
    }
}
