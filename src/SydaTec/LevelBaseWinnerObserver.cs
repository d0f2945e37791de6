/*
 * Receives level-based winner results from the Java rewards module through separate success and
 * failure callbacks. Each callback logs its message together with its outcome.
 */
namespace SydaTec
{
    using UnityEngine;

    public class LevelBaseWinnerObserver : AndroidJavaProxy
    {
        public LevelBaseWinnerObserver()
            : base("com.beltarix.rewardsmodule.LevelBaseWinnerObserver")
        {
            Debug.Log("LevelBaseWinnerObserver constructor");
        }

        public void onSuccess(string message)
        {
            Debug.Log("LevelBaseWinnerObserver onSuccess " + message);
        }

        public void onFailure(string message)
        {
            Debug.Log("LevelBaseWinnerObserver onFailure " + message);
        }
    }
}
