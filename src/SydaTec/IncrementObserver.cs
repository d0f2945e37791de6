/*
 * Logs the success flag and response text of an achievement increment reported from Java. It keeps
 * no state of its own.
 */
namespace SydaTec
{
    using UnityEngine;

    public class IncrementObserver : AndroidJavaProxy
    {
        public IncrementObserver()
            : base("in.co.cc.norreria.network.observers.achievemnts.IncrementObserver")
        {
            Debug.Log("IncrementObserver constructor");
        }

        public void onIncremented(bool success, AndroidJavaObject data, string response)
        {
            Debug.Log("onIncremented success:" + success + " response:" + response);
        }
    }
}
