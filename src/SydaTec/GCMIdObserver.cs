/*
 * Logs whether a push registration id was obtained, along with the id itself, as reported by the
 * Java GCMUtil observer.
 */
namespace SydaTec
{
    using UnityEngine;

    public class GCMIdObserver : AndroidJavaProxy
    {
        public GCMIdObserver()
            : base("in.co.cc.norreria.utils.GCMUtil$GCMIdObserver")
        {
            Debug.Log("GCMIdObserver constructor");
        }

        public void onGCMIdObtained(bool success, string id)
        {
            Debug.Log("GCMListener success:" + success + " Id:" + id);
        }
    }
}
