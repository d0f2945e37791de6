using System.Collections;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// This aim makes a placement mistake and then corrects it. The striker first slides to a point
    /// that is off the target, pauses, and then moves on to shot.strikerPos. After that it makes
    /// the same equal-slice swipes from 0 to shot.angle as the plain variant. The coroutine runs on
    /// the player and calls the completion callback after the last swipe and its wait.
    /// </summary>
    [CreateAssetMenu(fileName = "Take Aim Human 2", menuName = "Carrom/TakeAim Profile/Take Aim Human 2")]
    public class TakeAimHuman2 : TakeAimProfile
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
            // Because LerpUnclamped does not clamp, the error factor can stop short or overshoot.
            // Going from x=0 to a target at x=10, a factor of 0.8 lands at 8 and 1.2 lands at 12.
            // A factor of 1 removes the error.
            var posWithError = Vector3.LerpUnclamped(player.striker.transform.position, shot.strikerPos, GetRandom(moveError));
            yield return player.StartCoroutine(DoMoveStriker(GetRandom(moveTime), player.striker.transform.position, posWithError, curveMove));
            yield return new WaitForSeconds(GetRandom(waitBeforeSecondMove));
            // The correction starts from the computed posWithError. It does not start from
            // wherever the side mapping and the validity check in DoMoveStriker actually left the
            // striker.
            yield return player.StartCoroutine(DoMoveStriker(GetRandom(moveTimeSecond), posWithError, shot.strikerPos, curveMoveSecond));
            yield return new WaitForSeconds(GetRandom(waitBeforeSwipe));
            // The +1 is needed because the integer Random.Range excludes its upper bound.
            var totalSwipes = Random.Range((int)numberOfSwipes.x, (int)numberOfSwipes.y + 1);

            for (var i = 0; i < totalSwipes; i++)
            {
                var start = Mathf.LerpAngle(0, shot.angle, (float)i / totalSwipes);
                var end = Mathf.LerpAngle(0, shot.angle, (float)(i + 1) / totalSwipes);
                yield return player.StartCoroutine(DoRotateTrajectory(GetRandom(swipeTime), start, end, curveSwipe));
                yield return new WaitForSeconds(GetRandom(waitBetweenSwipe));
            }

            RaiseOnComplete();
        }
    }
}
