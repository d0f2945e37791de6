using UnityEngine;

namespace SydaTec
{
	/// <summary>
	/// Told by the Java side when the permissions asked for have been answered; the ads can start then.
	/// </summary>
	public class AskPermissionObserver : AndroidJavaProxy
	{
		public AskPermissionObserver() : base("com.beltarix.mopub.AskPermissionObserver")
		{
		}

		public void onAskPermission()
		{
			MoPubObject.instance.onAskPermission();
		}
	}
}
