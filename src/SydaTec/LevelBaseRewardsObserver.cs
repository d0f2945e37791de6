/*
 * Receives level-based reward results from the Java rewards module through separate success and
 * failure callbacks. Each callback logs its message together with its outcome.
 */
namespace SydaTec
{
    using UnityEngine;

    public class LevelBaseRewardsObserver : AndroidJavaProxy
    {
        public LevelBaseRewardsObserver()
            : base("com.beltarix.rewardsmodule.LevelBaseRewardsObserver")
        {
            Debug.Log("LevelBaseRewardsObserver constructor");
        }

        public void onSuccess(string message)
        {
            Debug.Log("LevelBaseRewardsObserver onSuccess " + message);
        }

        public void onFailure(string message)
        {
            Debug.Log("LevelBaseRewardsObserver onFailure " + message);
        }
    }
}
