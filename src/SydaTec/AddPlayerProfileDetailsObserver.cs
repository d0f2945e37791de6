/*
 * Implements the Java interface named in the base call through Unity's AndroidJavaProxy, so Java
 * can call onPlayerDetailsSubmitted here, which only logs.
 */
using UnityEngine;

namespace SydaTec
{
	public class AddPlayerProfileDetailsObserver : AndroidJavaProxy
	{
		public AddPlayerProfileDetailsObserver() : base("com.beltarix.rewardsmodule.AddPlayerProfileDetailsObserver")
		{
            Debug.Log("AddPlayerProfileDetailsObserver constructor");
        }

		public void onPlayerDetailsSubmitted(bool submitted)
		{
            Debug.Log("AddPlayerProfileDetailsObserver onPlayerDetailsSubmitted");
        }
	}
}
