/*
 * Implements the Java player profile observer, which has a success callback taking three strings
 * and a failure callback. It logs only which of the two was called.
 */
namespace SydaTec
{
    using UnityEngine;

    public class GetPlayerProfileObserver : AndroidJavaProxy
    {
        public GetPlayerProfileObserver()
            : base("com.beltarix.rewardsmodule.GetPlayerProfileObserver")
        {
            Debug.Log("GetPlayerProfileObserver constructor");
        }

        public void onSuccess(string firstValue, string secondValue, string thirdValue)
        {
            Debug.Log("GetPlayerProfileObserver onSuccess");
        }

        public void onFailure()
        {
            Debug.Log("GetPlayerProfileObserver onFailure");
        }
    }
}
