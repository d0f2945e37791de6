/*
 * This is the base for the AI aim assets. TakeAim records the player, the shot and the callback,
 * and subclasses start coroutines that call the two animation helpers and end with
 * RaiseOnComplete. DoMoveStriker maps each interpolated world point through the player's side
 * before passing it to the striker. DoRotateTrajectory drives the trajectory's target angle.
 * GetRandom uses the float Random.Range, whose result includes both the x and y ends.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Tag.Carrom
{
    public class TakeAimProfile : ScriptableObject
    {
        /// <summary>
        /// These fields are stored on the shared asset. A second TakeAim on the same profile
        /// therefore replaces the values that a coroutine which is still running reads.
        /// </summary>
        protected BasePlayer player;
        protected AIShot shot;
        protected Action onComplete;

        public virtual void TakeAim(BasePlayer player, AIShot shot, Action onComplete)
        {
            this.player = player;
            this.shot = shot;
            this.onComplete = onComplete;
        }

        protected float GetRandom(Vector2 minMax) => UnityEngine.Random.Range(minMax.x, minMax.y);
        protected void RaiseOnComplete()
        {
            onComplete?.Invoke();
        }

        protected IEnumerator DoMoveStriker(float time, Vector3 start, Vector3 end, AnimationCurve curve)
        {
            var i = 0f;
            // Progress is normalised to 0..1. With time 0.5 at 60 fps, each frame adds about
            // 0.033, so the move takes roughly 30 frames.
            var rate = 1 / time;

            while (i < 1)
            {
                i += Time.deltaTime * rate;
                Vector3 worldPos = Vector3.LerpUnclamped(start, end, curve.Evaluate(i));
                var strikerPos = player.side.GetStrikerPosition(worldPos);
                player.striker.SetStrikerIfPositionValid(strikerPos);
                yield return null;
            }

            // On the last frame i usually passes 1 and the curve is evaluated past its end, so the
            // exact end point is applied once more here.
            var endPos = player.side.GetStrikerPosition(end);
            player.striker.SetStrikerIfPositionValid(endPos);
        }

        protected IEnumerator DoRotateTrajectory(float time, float start, float end, AnimationCurve curve)
        {
            var i = 0f;
            var rate = 1 / time;

            while (i < 1)
            {
                i += Time.deltaTime * rate;
                player.striker.trajectory.targetAngleY = Mathf.LerpUnclamped(start, end, curve.Evaluate(i));
                yield return null;
            }

            // SetAngle(end) pins the trajectory to the exact end angle after the curve-driven
            // frames, which may stop slightly past it.
            player.striker.trajectory.SetAngle(end);
        }
    }
}
