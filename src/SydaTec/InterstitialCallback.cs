/*
 * Stands in for a Java interstitial callback interface through AndroidJavaProxy, and every event
 * method only writes a log line.
 */
using UnityEngine;

namespace SydaTec
{
	public class InterstitialCallback : AndroidJavaProxy
	{
		public static AndroidJavaObject ad;

		public InterstitialCallback() : base("com.beltarix.admobnsdk.mediation.InterstitialCallback")
		{
			Debug.Log("InterstitialCallback constructor");
		}

		/// <summary>
		/// Method names must match the Java interface's method names exactly, because the proxy
		/// routes Java calls to these methods by name.
		/// </summary>
		public void onAdLoaded()
		{
			Debug.Log("InterstitialCallback onAdLoaded");
		}

		public void onAdFailToLoaded()
		{
			Debug.Log("InterstitialCallback onAdFailToLoaded");
		}

		public void onAdShown()
		{
			Debug.Log("InterstitialCallback onAdShown");
		}

		public void onAdClicked()
		{
			Debug.Log("InterstitialCallback onAdClicked");
		}

		public void onAdDismissed()
		{
			Debug.Log("InterstitialCallback onAdDismissed");
		}
	}
}
