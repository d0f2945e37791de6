using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The aiming step of a turn; shooting hands the power over to the power action.
    /// </summary>
    public class StrikerAimAction : PlayerAction
    {
        public virtual void Update()
        {
        }

        protected void DrawTrajectory()
        {
        }

        public virtual void OnShoot(float power)
        {
            actionHandler.ActivateAction(actionHandler.strikerPowerAction);
            actionHandler.player.HitStriker(power);
        }

        protected virtual void InputManager_onPointerDown()
        {
        }

        protected virtual void InputManager_onPointerUp()
        {
        }
    }
}
