/*
 * Logs the result of a remote config fetch: the success flag and the fetched value, joined with no
 * separator between them.
 */
namespace SydaTec
{
    using UnityEngine;

    public class FirebaseABTestingObserver : AndroidJavaProxy
    {
        public FirebaseABTestingObserver()
            : base("in.co.cc.norreria.modules.firebase.ab_remote.FirebaseABTestingObserver")
        {
            Debug.Log("FirebaseABTestingObserver constructor");
        }

        public void onConfigFetch(bool isSuccess, string value)
        {
            Debug.Log("FirebaseABTestingObserver onConfigFetch" + isSuccess + value);
        }
    }
}
