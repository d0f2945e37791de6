// Stand-in for Unity's Java class com.unity3d.player.UnityPlayer: currentActivity is a plain object standing for the game's Android activity.
namespace Ads
{
    public class UnityPlayerSdk
    {
        public readonly object currentActivity = new Activity();

        public class Activity
        {
            public override string ToString()
            {
                return "UnityPlayerActivity";
            }
        }
    }
}
