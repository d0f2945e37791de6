using System.Collections;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// This aim combines both mistakes. First the striker overshoots or stops short of
    /// shot.strikerPos and then corrects onto it. Next the swipes sweep toward shot.angle, and the
    /// final one misses by a random error. A run of adjustments then settles on the exact angle.
    /// Each phase waits a random time taken from its own range. The coroutine runs on the player,
    /// and the completion callback fires after the last adjustment's wait.
    /// </summary>
    [CreateAssetMenu(fileName = "Take Aim Human 4", menuName = "Carrom/TakeAim Profile/Take Aim Human 4")]
    public class TakeAimHuman4 : TakeAimProfile
    {
        [Header("Move With Error")]
        public Vector2 waitBeforeMove;
        public Vector2 moveTime;
        public AnimationCurve curveMove;
        public Vector2 moveError;

        [Header("Move")]
        public Vector2 waitBeforeSecondMove;
        public Vector2 moveTimeSecond;
        public AnimationCurve curveMoveSecond;

        [Header("Swipe With Error")]
        public Vector2 waitBeforeSwipe;
        public Vector2 numberOfSwipes;
        public Vector2 swipeTime;
        public AnimationCurve curveSwipe;
        public Vector2 waitBetweenSwipe;
        public Vector2 angleError;

        [Header("Adjust")]
        public Vector2 adjustCount;
        public Vector2 adjustAngle;
        public Vector2 adjustTime;
        public AnimationCurve curveAdjust;
        public Vector2 waitBetweenAdjust;
        public override void TakeAim(BasePlayer player, AIShot shot, System.Action onComplete)
        {
            base.TakeAim(player, shot, onComplete);
            player.StartCoroutine(DoTakeAim());
        }

        IEnumerator DoTakeAim()
        {
            yield return new WaitForSeconds(GetRandom(waitBeforeMove));
            // The error factor is unclamped: from x=0 to a target at x=10, a factor of 0.9 stops
            // at 9 and 1.1 overshoots to 11.
            var posWithError = Vector3.LerpUnclamped(player.striker.transform.position, shot.strikerPos, GetRandom(moveError));
            yield return player.StartCoroutine(DoMoveStriker(GetRandom(moveTime), player.striker.transform.position, posWithError, curveMove));
            yield return new WaitForSeconds(GetRandom(waitBeforeSecondMove));
            // The second move starts from the computed posWithError, whatever position the striker
            // actually accepted.
            yield return player.StartCoroutine(DoMoveStriker(GetRandom(moveTimeSecond), posWithError, shot.strikerPos, curveMoveSecond));
            yield return new WaitForSeconds(GetRandom(waitBeforeSwipe));
            var totalSwipes = Random.Range((int)numberOfSwipes.x, (int)numberOfSwipes.y + 1);
            // The error is drawn once, so the last swipe's end and the first adjustment's start
            // share the same value.
            var angleErrorVal = GetRandom(angleError);

            for (var i = 0; i < totalSwipes; i++)
            {
                var start = Mathf.LerpAngle(0, shot.angle, (float)i / totalSwipes);
                var end = Mathf.LerpAngle(0, shot.angle, (float)(i + 1) / totalSwipes);
                if (i == totalSwipes - 1)
                {
                    end += angleErrorVal;
                }

                yield return player.StartCoroutine(DoRotateTrajectory(GetRandom(swipeTime), start, end, curveSwipe));

                // The wait between swipes is skipped after the final swipe, so the adjust phase
                // follows immediately.
                if (i != totalSwipes - 1)
                {
                    yield return new WaitForSeconds(GetRandom(waitBetweenSwipe));
                }
            }

            // If the rounded count is 0, no adjustment runs and the aim is left at shot.angle plus
            // the error.
            var adjustCountVal = Mathf.RoundToInt(GetRandom(adjustCount));
            var startA = shot.angle + angleErrorVal;

            for (var i = 0; i < adjustCountVal; i++)
            {
                // Adjustments before the last one end at a random offset from shot.angle, and the
                // final one returns exactly to shot.angle. Example: with 2 adjusts, angle 30 and
                // error −4, the angle moves 26→30+a→30.
                var endA = shot.angle + ((i != adjustCountVal - 1) ? GetRandom(adjustAngle) : 0);
                yield return player.StartCoroutine(DoRotateTrajectory(GetRandom(adjustTime), startA, endA, curveAdjust));
                yield return new WaitForSeconds(GetRandom(waitBetweenAdjust));
                startA = endA;
            }

            RaiseOnComplete();
        }
    }
}
