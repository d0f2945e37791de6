/*
 * Logs the referral save response and the points value from Java on one line, with no separator
 * between the two strings.
 */
namespace SydaTec
{
    using UnityEngine;

    public class InitReferralObserver : AndroidJavaProxy
    {
        public InitReferralObserver()
            : base("in.co.cc.norreria.modules.firebase.referral.InitReferralObserver")
        {
            Debug.Log("InitReferralObserver constructor");
        }

        public void onSaveReferralResponse(string response, string pointsToGive)
        {
            Debug.Log("InitReferralObserver onSaveReferralResponse " + response + pointsToGive);
        }
    }
}
