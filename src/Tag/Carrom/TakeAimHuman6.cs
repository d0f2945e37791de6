using System;
using System.Collections;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// This aim makes no deliberate mistakes. After a random wait it slides the striker straight to
    /// shot.strikerPos, waits again, and sweeps the trajectory once from 0 to shot.angle. It then
    /// invokes the completion callback.
    /// </summary>
    [CreateAssetMenu(fileName = "Take Aim Human 6", menuName = "Carrom/TakeAim Profile/Take Aim Human 6")]
    public class TakeAimHuman6 : TakeAimProfile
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
            // The int 0 is converted to float for DoRotateTrajectory. That method uses plain
            // LerpUnclamped, not LerpAngle, so an angle of 270 is swept through 90 and 180 rather
            // than by the short arc.
            var start = 0;
            var end = shot.angle;

            // swipeTime is a fixed float, not a range, so this sweep lasts the same time on every
            // shot.
            yield return player.StartCoroutine(DoRotateTrajectory(swipeTime, start, end, curveSwipe));
            RaiseOnComplete();
        }
    }
}
