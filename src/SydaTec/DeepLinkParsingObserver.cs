/*
 * Acts as the Java deep-link parsing observer and logs a line when parsing completes. It keeps no
 * state and passes nothing on.
 */
namespace SydaTec
{
    using UnityEngine;

    public class DeepLinkParsingObserver : AndroidJavaProxy
    {
        public DeepLinkParsingObserver()
            : base("in.co.cc.norreria.modules.firebase.referral.DeepLinkParsingObserver")
        {
            Debug.Log("DeepLinkParsingObserver constructor");
        }

        public void onDeepLinkParsingCompleted()
        {
            Debug.Log("DeepLinkParsingObserver onDeepLinkParsingCompleted");
        }
    }
}
