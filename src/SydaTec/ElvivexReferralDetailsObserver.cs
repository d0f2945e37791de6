/*
 * Logs the total referral earnings of each element in the referral details list when the status is
 * 200.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexReferralDetailsObserver : AndroidJavaProxy
    {
        public ElvivexReferralDetailsObserver()
            : base("com.nz.elvivex.observers.ElvivexReferralDetailsObserver")
        {
            Debug.Log("ElvivexReferralDetailsObserver constructor");
        }

        public void onResponse(int statusCode, string message, AndroidJavaObject referralList)
        {
            Debug.Log("Message ElvivexReferralDetailsObserver Observer" + message);

            // Both conditions must hold, and null is checked first. A non-200 status skips the
            // loop even when data is present, and an empty list runs no passes.
            if (referralList != null && statusCode.Equals(200))
            {
                Debug.Log("referral list not null");
                for (var i = 0; i < referralList.Call<int>("size"); i++)
                {
                    var total_referral_earned = ElvivexReferralDetailModel.getTotal_referral_earned(referralList.Call<AndroidJavaObject>("get", i));
                    Debug.Log("Reffer and earned " + total_referral_earned + " index " + i);
                }
            }
        }
    }
}
