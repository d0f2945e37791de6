/*
 * Java-to-C# callback proxy for the named interface; onAppAttributeFetched logs the success flag
 * and error text, and a null error prints as empty.
 */
using UnityEngine;

namespace SydaTec
{
	public class AppAttributeObserver : AndroidJavaProxy
	{
		public AppAttributeObserver() : base("in.co.cc.norreria.network.observers.AppAttributeObserver")
		{
            Debug.Log("AppAttributeObserver");
        }

		public void onAppAttributeFetched(bool success, string error)
		{
            Debug.Log("onAppAttributeFetched success:" + success + " error:" + error);
        }
	}
}
