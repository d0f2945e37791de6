/*
 * Proxy for a Java success and failure callback pair; the constructor logs, while both handlers
 * return at once without using the message.
 */
using UnityEngine;

namespace SydaTec
{
	public class CheckApiObserver : AndroidJavaProxy
	{
		public CheckApiObserver() : base("in.co.cc.norreria.rewardmerchandise.RewardsCheckApiObserver")
		{
            Debug.Log("RewardsCheckApiObserver constructor");
        }

		public void onSuccess(string message)
		{
		}

		public void onFailure(string message)
		{
		}
	}
}
