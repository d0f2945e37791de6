/*
 * Moves the AI's striker to the shot position and then swings the aim line from 0 to the shot
 * angle, running both as coroutines on the player before signalling completion.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Tag.Carrom {
    [CreateAssetMenu(fileName = "Take Aim AI", menuName = "Carrom/TakeAim Profile/Take Aim AI")]
    public class TakeAimAI : TakeAimProfile {

        public override void TakeAim(BasePlayer player, AIShot shot, Action onComplete) {
            base.TakeAim(player, shot, onComplete);
            player.StartCoroutine(DoTakeAim());
        }


        /// <summary>
        /// Each step is yielded, so the rotation starts only after the move ends, and
        /// RaiseOnComplete fires after both.
        /// </summary>
        private IEnumerator DoTakeAim() {
            AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
            yield return player.StartCoroutine(DoMoveStriker(1, player.striker.transform.position, shot.strikerPos, curve));            
            yield return player.StartCoroutine(DoRotateTrajectory(1, 0, shot.angle, curve));            

            RaiseOnComplete();
        }
    }
}
