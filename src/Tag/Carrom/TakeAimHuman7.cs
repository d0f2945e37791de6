using System;
using System.Collections;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// This runs the same sequence as TakeAimHuman6. After a random wait it moves the striker
    /// straight to shot.strikerPos, pauses, and makes one sweep from 0 to shot.angle. It then
    /// invokes the completion callback.
    /// </summary>
    [CreateAssetMenu(fileName = "Take Aim Human 7", menuName = "Carrom/TakeAim Profile/Take Aim Human 7")]
    public class TakeAimHuman7 : TakeAimProfile
    {
        [Header("Move")]
        public Vector2 waitBeforeMove;
        public Vector2 moveTime;
        public AnimationCurve curveMove;

        [Header("Swipe")]
        public Vector2 waitBeforeSwipe;
        public float swipeTime;
        public AnimationCurve curveSwipe;

        public override void TakeAim(BasePlayer player, AIShot shot, Action onComplete)
        {
            base.TakeAim(player, shot, onComplete);
            player.StartCoroutine(DoTakeAim());
        }
        IEnumerator DoTakeAim()
        {
            yield return new WaitForSeconds(GetRandom(waitBeforeMove));
            yield return player.StartCoroutine(DoMoveStriker(GetRandom(moveTime), player.striker.transform.position, shot.strikerPos, curveMove));
            yield return new WaitForSeconds(GetRandom(waitBeforeSwipe));
            // This is an int literal converted to float. The sweep interpolates linearly from 0,
            // so large angles are not wrapped to the short arc.
            var start = 0;
            var end = shot.angle;

            // swipeTime is a plain float, so this sweep always lasts exactly the same time and has
            // no random spread.
            yield return player.StartCoroutine(DoRotateTrajectory(swipeTime, start, end, curveSwipe));
            RaiseOnComplete();
        }
    }
}
