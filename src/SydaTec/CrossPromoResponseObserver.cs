/*
 * Logs the image and video URLs that the Java cross-promotion module passes back, joined with no
 * separator between them.
 */
namespace SydaTec
{
    using UnityEngine;

    public class CrossPromoResponseObserver : AndroidJavaProxy
    {
        public CrossPromoResponseObserver()
            : base("in.co.cc.norreria.modules.crosspromotion.CrossPromoResponseObserver")
        {
            Debug.Log("CrossPromoResponseObserver constructor");
        }

        public void onResponseReceived(string imageUrl, string videoUrl)
        {
            Debug.Log("CrossPromoResponseObserver onResponseReceived " + imageUrl + videoUrl);
        }
    }
}
