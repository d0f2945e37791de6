/*
 * Receives leaderboard reward results from the Java rewards module through separate success and
 * failure callbacks. Each callback logs its message together with its outcome.
 */
namespace SydaTec
{
    using UnityEngine;

    public class LeaderboardRewardsObserver : AndroidJavaProxy
    {
        public LeaderboardRewardsObserver()
            : base("com.beltarix.rewardsmodule.LeaderboardRewardsObserver")
        {
            Debug.Log("LeaderboardRewardsObserver constructor");
        }

        public void onSuccess(string message)
        {
            Debug.Log("LeaderboardRewardsObserver onSuccess " + message);
        }

        public void onFailure(string message)
        {
            Debug.Log("LeaderboardRewardsObserver onFailure " + message);
        }
    }
}
