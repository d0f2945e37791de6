using System.Collections;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// This aim uses the same errors as the combined variant but in a different order. The striker
    /// first moves to an offset point. The swipes toward shot.angle then happen while the striker
    /// is still off target, and the final swipe misses by a random error. Only after that does the
    /// striker correct onto shot.strikerPos. The adjustments come last, and the final one lands on
    /// shot.angle before the completion callback fires. The coroutine runs on the player, and every
    /// wait, time and count is drawn from its Vector2 range.
    /// </summary>
    [CreateAssetMenu(fileName = "Take Aim Human 5", menuName = "Carrom/TakeAim Profile/Take Aim Human 5")]
    public class TakeAimHuman5 : TakeAimProfile
    {
        [Header("Move With Error")]
        public Vector2 waitBeforeMove;
        public Vector2 moveTime;
        public AnimationCurve curveMove;
        public Vector2 moveError;

        [Header("Swipe With Error")]
        public Vector2 waitBeforeSwipe;
        public Vector2 numberOfSwipes;
        public Vector2 swipeTime;
        public AnimationCurve curveSwipe;
        public Vector2 waitBetweenSwipe;
        public Vector2 angleError;

        [Header("Move")]
        public Vector2 waitBeforeSecondMove;
        public Vector2 moveTimeSecond;
        public AnimationCurve curveMoveSecond;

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
            // The factor is unclamped: from x=0 toward x=10, a factor of 0.7 stops at 7 and 1.3
            // overshoots to 13.
            var posWithError = Vector3.LerpUnclamped(player.striker.transform.position, shot.strikerPos, GetRandom(moveError));
            yield return player.StartCoroutine(DoMoveStriker(GetRandom(moveTime), player.striker.transform.position, posWithError, curveMove));
            yield return new WaitForSeconds(GetRandom(waitBeforeSwipe));
            var totalSwipes = Random.Range((int)numberOfSwipes.x, (int)numberOfSwipes.y + 1);
            // The error is drawn once and reused as the starting angle of the adjust phase.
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

                // No wait is added after the last swipe, because waitBeforeSecondMove follows
                // directly.
                if (i != totalSwipes - 1)
                {
                    yield return new WaitForSeconds(GetRandom(waitBetweenSwipe));
                }
            }

            // The correction runs after the swipes, so the aim is swept while the striker still
            // sits at posWithError. It starts from posWithError as computed.
            yield return new WaitForSeconds(GetRandom(waitBeforeSecondMove));
            yield return player.StartCoroutine(DoMoveStriker(GetRandom(moveTimeSecond), posWithError, shot.strikerPos, curveMoveSecond));

            // A count that rounds to 0 skips the adjustments and leaves the aim at shot.angle plus
            // the error.
            var adjustCountVal = Mathf.RoundToInt(GetRandom(adjustCount));
            var startA = shot.angle + angleErrorVal;

            for (var i = 0; i < adjustCountVal; i++)
            {
                // The last adjustment uses offset 0, so it lands exactly on shot.angle.
                var endA = shot.angle + ((i != adjustCountVal - 1) ? GetRandom(adjustAngle) : 0);
                yield return player.StartCoroutine(DoRotateTrajectory(GetRandom(adjustTime), startA, endA, curveAdjust));
                yield return new WaitForSeconds(GetRandom(waitBetweenAdjust));
                startA = endA;
            }

            RaiseOnComplete();
        }
    }
}
