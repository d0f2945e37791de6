/*
 * Static bridge from C# to Java classes on Android. The outer class and its nested MoPubMediation
 * and Util classes each hold their own AndroidJavaClass handle named jcNz, and each method
 * forwards to a static Java method through CallStatic, packing any arguments into an object array.
 * MoPubObject calls Util.setPermissionDialog and Util.askPermission first, and calls
 * MoPubMediation.init from its onAskPermission method.
 */
using System;
using UnityEngine;

namespace SydaTec
{
	public static class NORRERIAMoPub{
		public static void init(AndroidJavaObject c){
			// Calls through only when the handle is set.
			if (jcNz != null)
			{
				jcNz.CallStatic("init", new System.Object[] { c });
			}
		}

		/// <summary>
		/// Declared after init, but C# runs this static initializer before the field is first read.
		/// </summary>
		static AndroidJavaClass jcNz = new AndroidJavaClass("com.beltarix.mopub.NORRERIAMoPub");

		public static class MoPubMediation{
			/// <summary>
			/// The '$' is JVM notation for a nested class, here MoPubMediation inside NORRERIAMoPub.
			/// </summary>
			static AndroidJavaClass jcNz = new AndroidJavaClass("com.beltarix.mopub.NORRERIAMoPub$MoPubMediation");

			/// <summary>
			/// Plain mutable static ints, not constants.
			/// </summary>
			public static int INTERSTITIAL = 0, VIDEO = 1; 

			/// <summary>
			/// Hands the object and both callback objects to the Java side in that order.
			/// </summary>
			public static void init(AndroidJavaObject a, VideoCallback vlistener, InterstitialCallback ilistener){
				Debug.Log ("===== NORRERIAMoPub init Video");

				jcNz.CallStatic("init", new System.Object[] { a, vlistener, ilistener });

				// This second log line appears only if the Java call returned without throwing.
				Debug.Log ("===== NORRERIAMoPub init Video 11111");
			}

			public static bool isMoPubInitialized(){
				Debug.Log ("===== isMoPubInitialized");

				return jcNz.CallStatic<bool>("isMoPubInitialized");
			}

			public static void loadMoPubInterstitial(){
				Debug.Log ("===== NORRERIAMoPub Load Interstitial");

				jcNz.CallStatic("loadMoPubInterstitial");

				Debug.Log ("===== NORRERIAMoPub Load Interstitial 1111");
			}
			public static void showMoPubInterstitial(){
				Debug.Log ("===== NORRERIAMoPub Interstitial Show");

				jcNz.CallStatic("showMoPubInterstitial");

				Debug.Log ("===== NORRERIAMoPub Interstitial 1111");
			}

			public static void loadMoPubRewardedVideo(){
				Debug.Log ("===== NORRERIAMoPub Load Video");

				jcNz.CallStatic("loadMoPubRewardedVideo");

				Debug.Log ("===== NORRERIAMoPub Load Video 1111");

			}
			public static void showMoPubRewardedVideo(){
				Debug.Log ("===== NORRERIAMoPub Video Show");

				jcNz.CallStatic("showMoPubRewardedVideo");

				Debug.Log ("===== NORRERIAMoPub Video 1111");
			}

			/// <summary>
			/// Each lifecycle forward passes its AndroidJavaObject argument straight through to the
			/// Java method of the same name.
			/// </summary>
			public static void onDestroy(AndroidJavaObject a){
				Debug.Log ("===== NORRERIAMoPub onDestroy");
				jcNz.CallStatic("onDestroy",new object[] {a});
			}
			public static void onPause(AndroidJavaObject a){
				Debug.Log ("===== NORRERIAMoPub onPause");
				jcNz.CallStatic("onPause",new object[] {a});
			}
			public static void onResume(AndroidJavaObject a){
				Debug.Log ("===== NORRERIAMoPub onResume");
				jcNz.CallStatic("onResume",new object[]{a});
			}
			public static void onStop(AndroidJavaObject a){
				Debug.Log ("===== NORRERIAMoPub onStop");
				jcNz.CallStatic("onStop",new object[]{a});
			}
			public static void onBackPressed(AndroidJavaObject a){
				Debug.Log ("===== NORRERIAMoPub onBackPressed");
				jcNz.CallStatic("onBackPressed",new object[] {a});
			}
			public static bool isVideoAvailable(){
				Debug.Log ("===== NORRERIAMoPub isVideoAvailable");

				// The Java names here differ from the C# ones: isVideoAdAvailable, and
				// isInterstitialAdAvailable below.
				return jcNz.CallStatic<bool>("isVideoAdAvailable");
			}
			public static bool isInterstitialAvailable(){
				Debug.Log ("===== NORRERIAMoPub isInterstitialAvailble");

				return jcNz.CallStatic<bool>("isInterstitialAdAvailable");
			}
			public static void logSpotIndex(string spot_name,int ad_type){
				Debug.Log ("logSpotIndex" + " name: "+spot_name+" type "+ad_type);
				// The spot name and ad type reach Java as a string and a boxed int.
				jcNz.CallStatic("logSpotIndex", new object[]{spot_name, ad_type});
			}
		}

		public static class Util{
			/// <summary>
			/// Handle for the nested Util Java class, separate from the two handles above.
			/// </summary>
			static AndroidJavaClass jcNz = new AndroidJavaClass("com.beltarix.mopub.NORRERIAMoPub$Util");

			public static int getAndroidAPILevel(){
				return jcNz.CallStatic<int>("getAndroidAPILevel");
			}

			public static void setPermissionDialog(bool state){
				jcNz.CallStatic("setPermissionDialog", new object[]{state});
			}

			/// <summary>
			/// The listner object is passed to Java as is.
			/// </summary>
			public static void askPermission(AndroidJavaObject a, AskPermissionObserver listner){
				jcNz.CallStatic("askPermission", new object[]{a, listner});
			}

			public static bool hasPermissionGranted(string permission){
				return jcNz.CallStatic<bool>("hasPermissionGranted", new object[]{permission});
			}
			public static string getUserId(){
				return jcNz.CallStatic<string>("getUserId");
			}
		}
	}
}
