/*
 * Implements the Java app-deletion observer and logs the success flag and message it receives,
 * with no further action.
 */
namespace SydaTec
{
    using UnityEngine;

    public class DeleteAppObserver : AndroidJavaProxy
    {
        public DeleteAppObserver()
            : base("in.co.cc.norreria.network.observers.DeleteAppObserver")
        {
            Debug.Log("DeleteAppObserver constructor");
        }

        public void onAppDeleted(bool success, string message)
        {
            Debug.Log("onAppDeleted success:" + success + " message:" + message);
        }
    }
}
