using System.Collections;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// This aim places the striker correctly but misses the angle. The swipes sweep toward
    /// shot.angle, and the final one overshoots or undershoots by a random error. A series of
    /// adjustments then wanders around the target, and the last of them lands exactly on
    /// shot.angle. The coroutine runs on the player and calls the completion callback at the end.
    /// </summary>
    [CreateAssetMenu(fileName = "Take Aim Human 3", menuName = "Carrom/TakeAim Profile/Take Aim Human 3")]
    public class TakeAimHuman3 : TakeAimProfile
    {
        [Header("Move")]
        public Vector2 waitBeforeMove;
        public Vector2 moveTime;
        public AnimationCurve curveMove;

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
            yield return player.StartCoroutine(DoMoveStriker(GetRandom(moveTime), player.striker.transform.position, shot.strikerPos, curveMove));
            yield return new WaitForSeconds(GetRandom(waitBeforeSwipe));
            var totalSwipes = Random.Range((int)numberOfSwipes.x, (int)numberOfSwipes.y + 1);
            // The error is drawn once, so the last swipe's end and the starting angle of the
            // adjust phase agree.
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

                // No pause follows the final swipe, so the adjust phase begins at once.
                if (i != totalSwipes - 1)
                {
                    yield return new WaitForSeconds(GetRandom(waitBetweenSwipe));
                }
            }

            // The count is rounded from a float range. A range such as (0, 1) can round to 0, and
            // then no adjustment runs and the aim stays at shot.angle plus the error.
            var adjustCountVal = Mathf.RoundToInt(GetRandom(adjustCount));
            var startA = shot.angle + angleErrorVal;

            for (var i = 0; i < adjustCountVal; i++)
            {
                // Adjustments before the last one end at a random offset from shot.angle, and the
                // last ends at offset 0. Example: with 3 adjusts, shot.angle 40 and error 5, the
                // angle moves 45→40+a→40+b→40.
                var endA = shot.angle + ((i != adjustCountVal - 1) ? GetRandom(adjustAngle) : 0);
                yield return player.StartCoroutine(DoRotateTrajectory(GetRandom(adjustTime), startA, endA, curveAdjust));
                yield return new WaitForSeconds(GetRandom(waitBetweenAdjust));
                startA = endA;
            }

            RaiseOnComplete();
        }
    }
}
