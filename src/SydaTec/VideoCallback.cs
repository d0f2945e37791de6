/*
 * Stands in for a Java video ad callback interface through AndroidJavaProxy; every event only
 * logs, except completion, which also reports success to NORRERIA.instance.
 */
using UnityEngine;

namespace SydaTec
{
	public class VideoCallback : AndroidJavaProxy
	{
		public static AndroidJavaObject ad;

		/// <summary>
		/// Must name the Java interface this proxy implements.
		/// </summary>
		public VideoCallback() : base("com.beltarix.admobnsdk.mediation.VideoCallback")
		{
			Debug.Log("VideoCallback constructor");
		}

		public void onVideoLoaded()
		{
			Debug.Log("VideoCallback onVideoLoaded");
		}

		public void onVideoFailToLoad()
		{
			Debug.Log("VideoCallback onVideoFailToLoad");
		}

		public void onVideoStarted()
		{
			Debug.Log("VideoCallback onVideoStarted");
		}

		public void onVideoPlaybackError()
		{
			Debug.Log("VideoCallback onVideoPlaybackError");
		}

		public void onVideoClicked()
		{
			Debug.Log("VideoCallback onVideoClicked");
		}

		public void onVideoClosed()
		{
			Debug.Log("VideoCallback onVideoClosed");
		}

		public void onVideoCompleted()
		{
			Debug.Log("VideoCallback onVideoCompleted");
			// Only a completed video reports true; closing early or failing reports nothing from
			// here.
			NORRERIA.instance.onVideoAd(true);
		}
	}
}
