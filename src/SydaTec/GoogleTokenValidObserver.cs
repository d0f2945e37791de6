/*
 * Logs the result of a token verification from Java: the success flag and the error text, with no
 * space before Error.
 */
namespace SydaTec
{
    using UnityEngine;

    public class GoogleTokenValidObserver : AndroidJavaProxy
    {
        public GoogleTokenValidObserver()
            : base("in.co.cc.norreria.network.observers.GoogleTokenValidObserver")
        {
            Debug.Log("GoogleTokenValidObserver constructor");
        }

        public void onTokenVerified(bool success, string error)
        {
            Debug.Log("onTokenVerified Success:" + success + "Error:" + error);
        }
    }
}
