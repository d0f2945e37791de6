/*
 * Receives referral-check results from Java through AndroidJavaProxy and logs the response
 * together with the referrer points.
 */
using UnityEngine;

namespace SydaTec
{
	public class CheckReferralObserver : AndroidJavaProxy
	{
		public CheckReferralObserver() : base("in.co.cc.norreria.modules.firebase.referral.CheckReferralObserver")
		{
            Debug.Log("CheckReferralObserver constructor");
        }

		public void onCheckAPIResponse(string response, string referrerPoints)
		{
            Debug.Log("CheckReferralObserver onCheckAPIResponse " + response + referrerPoints);
        }
	}
}
