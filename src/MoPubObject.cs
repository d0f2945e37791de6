using UnityEngine;
using SydaTec;

/// <summary>
/// Kept alive across scene loads. Start stores the current Android activity in a static so the
/// later native calls can be handed the same activity object.
/// </summary>
public class MoPubObject : MonoBehaviour {

	public static AndroidJavaObject context;
	public static MoPubObject instance;

	void Awake (){
		DontDestroyOnLoad (this);
	}

	void Start () {
		instance = this;
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		context = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		//call to show permission enable default dialog otherwise you have to manage by your self
		NORRERIAMoPub.Util.setPermissionDialog(true);
		NORRERIAMoPub.Util.askPermission(context, new AskPermissionObserver());
	}


	public void onAskPermission(){
		//At this stage all permission have taken by user so you are free to go for further step
		//IMPORTANT init the class at last after all permission specified above are granted by user
		NORRERIAMoPub.MoPubMediation.init(context, new VideoCallback(), new InterstitialCallback());
	}
}
