/*
 * A scripted AI aim that runs as a coroutine on the player. It waits, slides the striker straight
 * to shot.strikerPos, waits again, then turns the trajectory from 0 to shot.angle in equal swipes
 * and finally invokes the completion callback. Every duration and count comes from a Vector2 range
 * through GetRandom.
 */
using System.Collections;
using UnityEngine;

namespace Tag.Carrom
{
    [CreateAssetMenu(fileName = "Take Aim Human 1", menuName = "Carrom/TakeAim Profile/Take Aim Human 1")]
    public class TakeAimHuman1 : TakeAimProfile
    {
        [Header("Move")]
        public Vector2 waitBeforeMove;
        public Vector2 moveTime;
        public AnimationCurve curveMove;

        [Header("Swipe")]
        public Vector2 waitBeforeSwipe;
        public Vector2 numberOfSwipes;
        public Vector2 swipeTime;
        public AnimationCurve curveSwipe;
        public Vector2 waitBetweenSwipe;
        public override void TakeAim(BasePlayer player, AIShot shot, System.Action onComplete)
        {
            base.TakeAim(player, shot, onComplete);
            player.StartCoroutine(DoTakeAim());
        }

        IEnumerator DoTakeAim()
        {
            yield return new WaitForSeconds(GetRandom(waitBeforeMove));
            yield return player.StartCoroutine(DoMoveStriker(GetRandom(moveTime), player.striker.transform.position, shot.strikerPos, curveMove));
            yield return new WaitForSeconds(GetRandom(waitBeforeSwipe));
            // The integer overload of Random.Range excludes its upper bound, so the +1 makes the
            // count at numberOfSwipes.y reachable. For example, (2.9, 4) truncates to 2 and gives
            // 2 to 4 swipes.
            var totalSwipes = Random.Range((int)numberOfSwipes.x, (int)numberOfSwipes.y + 1);

            for (var i = 0; i < totalSwipes; i++)
            {
                // Each swipe covers one equal slice along LerpAngle's shortest arc. With
                // shot.angle 90 and 3 swipes, the slices run 0→30, 30→60 and 60→90.
                var start = Mathf.LerpAngle(0, shot.angle, (float)i / totalSwipes);
                var end = Mathf.LerpAngle(0, shot.angle, (float)(i + 1) / totalSwipes);
                yield return player.StartCoroutine(DoRotateTrajectory(GetRandom(swipeTime), start, end, curveSwipe));
                yield return new WaitForSeconds(GetRandom(waitBetweenSwipe));
            }

            RaiseOnComplete();
        }
    }
}
