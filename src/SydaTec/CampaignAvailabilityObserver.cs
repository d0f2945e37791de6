/*
 * Receives campaign-availability callbacks from Java through AndroidJavaProxy and logs each one.
 */
using UnityEngine;

namespace SydaTec
{
	public class CampaignAvailabilityObserver : AndroidJavaProxy
	{
		public CampaignAvailabilityObserver() : base("com.beltarix.rewardsmodule.CampaignAvailabilityObserver")
		{
            Debug.Log("CampaignAvailabilityObserver constructor");
        }

		/// <summary>
		/// Neither argument goes into the log; only the method name is recorded.
		/// </summary>
		public void onCampaignAvailable(bool isAvailable, string message)
		{
            Debug.Log("CampaignAvailabilityObserver onCampaignAvailable");
        }
	}
}
