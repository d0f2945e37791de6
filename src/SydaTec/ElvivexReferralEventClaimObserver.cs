/*
 * Handles the referral event claim response and logs its message. For status 200 with a non-empty
 * list, it reads each element's goal code through ElvivexReferralEventListModel.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexReferralEventClaimObserver : AndroidJavaProxy
    {
        public ElvivexReferralEventClaimObserver()
            : base("com.nz.elvivex.observers.ElvivexReferralEventClaimObserver")
        {
            Debug.Log("ElvivexReferralEventClaimObserver constructor");
        }

        public void onResponse(int statusCode, string message, AndroidJavaObject modelList)
        {
            Debug.Log("Message ElvivexReferralEventClaimObserver " + message);
            // The status code itself is never logged, so other codes leave only the message line.
            if (statusCode == 200)
            {
                if (modelList != null && modelList.Call<int>("size") > 0)
                {
                    for (var i = 0; i < modelList.Call<int>("size"); i++)
                    {
                        string goalCode = ElvivexReferralEventListModel.getGoal_code(modelList.Call<AndroidJavaObject>("get", i));
                    }
                }
            }
        }
    }
}
