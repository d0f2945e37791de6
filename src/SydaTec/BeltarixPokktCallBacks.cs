/*
 * Receives ad download and video playback callbacks from the Java side through a Unity
 * AndroidJavaProxy and writes each one to the Unity log. Java calls are matched to these methods
 * by name, so the class keeps no state and the calls can arrive in any order.
 */
namespace SydaTec
{
    using UnityEngine;

    public class BeltarixPokktCallBacks : AndroidJavaProxy
    {
        /// <summary>
        /// The interface name passed to base must match the Java interface exactly, or the proxy
        /// cannot be created.
        /// </summary>
        public BeltarixPokktCallBacks()
            : base("in.co.cc.norreria.ad.pokkt.BeltarixPokktCallBacks")
        {
            Debug.Log("BeltarixPokktCallBacks constructor");
        }

        public void onDownloadCompleted(float value)
        {
            Debug.Log("onDownloadCompleted :" + value);
        }

        public void onDownloadFailed(string message)
        {
            Debug.Log("onDownloadFailed :" + message);
        }

        public void onVideoClosed(bool closed)
        {
            Debug.Log("onVideoClosed :" + closed);
        }

        public void onVideoCompleted()
        {
            Debug.Log("onVideoCompleted");
        }

        public void onVideoDisplayed()
        {
            Debug.Log("onVideoDisplayed");
        }

        public void onVideoGratified(AndroidJavaObject videoResponse)
        {
            Debug.Log("onVideoGratified");
        }

        public void onVideoSkipped()
        {
            Debug.Log("onVideoSkipped :");
        }
    }
}
