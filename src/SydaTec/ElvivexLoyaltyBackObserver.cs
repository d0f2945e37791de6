/*
 * Lets Java deliver loyalty back events to this object. The constructor logs once, and the
 * callback body is empty, so a back event changes nothing on this side.
 */
namespace SydaTec
{
    using UnityEngine;

    public class ElvivexLoyaltyBackObserver : AndroidJavaProxy
    {
        public ElvivexLoyaltyBackObserver()
            : base("com.nz.elvivex.observers.ElvivexLoyaltyBackObserver")
        {
            Debug.Log("ElvivexLoyaltyBackObserver constructor");
        }

        public void onBackCalled()
        {
        }
    }
}
