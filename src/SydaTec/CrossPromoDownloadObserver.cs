/*
 * Receives cross-promotion download results from Java through AndroidJavaProxy and logs them.
 */
using UnityEngine;

namespace SydaTec
{
	public class CrossPromoDownloadObserver : AndroidJavaProxy
	{
		public CrossPromoDownloadObserver() : base("in.co.cc.norreria.modules.crosspromotion.CrossPromoDownloadObserver")
		{
            Debug.Log("CrossPromoDownloadObserver constructor");
        }

		public void onDownloadCompleted(string imageUrl, string videoUrl)
		{
            // The URLs are joined with no separator, so "a.png" and "b.mp4" log as "a.pngb.mp4".
            Debug.Log("CrossPromoDownloadObserver onDownloadCompleted " + imageUrl + videoUrl);
        }
	}
}
