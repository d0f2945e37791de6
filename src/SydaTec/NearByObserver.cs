/*
 * Logs the success flag and the nearby data string that the Java observer returns, without parsing
 * the data.
 */
namespace SydaTec
{
    using UnityEngine;

    public class NearByObserver : AndroidJavaProxy
    {
        public NearByObserver()
            : base("in.co.cc.norreria.network.observers.NearByObserver")
        {
            Debug.Log("NearByObserver constructor");
        }

        public void onNearByFetched(bool success, string nearByData)
        {
            Debug.Log("NearByObserver success:" + success + " message:" + nearByData);
        }
    }
}
