/*
 * Proxy for the named Java interface whose one callback logs the built-link response; Java reaches
 * it by method name, so renaming it breaks dispatch.
 */
using UnityEngine;

namespace SydaTec
{
	public class BuildLinkObserver : AndroidJavaProxy
	{
		public BuildLinkObserver() : base("in.co.cc.norreria.modules.firebase.referral.BuildLinkObserver")
		{
            Debug.Log("BuildLinkObserver constructor");
        }

		public void onBuildLinkCompletedResponse(string response)
		{
            Debug.Log("BuildLinkObserver onBuildLinkCompletedResponse " + response);
        }
	}
}
