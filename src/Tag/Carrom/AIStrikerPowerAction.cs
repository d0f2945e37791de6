/*
 * Carries out the AI's power step at once: Activate clears the hit and all-coins-stopped flags,
 * calls trajectory Show(false), and calls OnHit immediately with no input needed, while Deactivate
 * hides the trajectory.
 */
using UnityEngine;

namespace Tag.Carrom
{
    public class AIStrikerPowerAction : StrikerPowerAction
    {
        public override void Activate()
        {
            if (!isActive)
            {
                isActive = true;
                enabled = true;
                isHited = false;
                isAllCoinStop = false;

                actionHandler.player.striker.trajectory.Show(false);
                OnHit();
            }
        }

        public override void Deactivate()
        {
            if (isActive)
            {
                isActive = false;
                enabled = false;
                actionHandler.player.striker.trajectory.Hide();
            }
        }
    }
}
