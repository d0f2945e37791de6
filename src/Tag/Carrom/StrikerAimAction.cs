using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The aiming step of a turn: the player turns the aiming line, then shoots with a power
    /// from 0 to 1, which hands the shot to the power action.
    /// </summary>
    public class StrikerAimAction : PlayerAction
    {
        public override void Activate()
        {
            if (!isActive)
            {
                isActive = true;
                enabled = true;
                actionHandler.player.striker.trajectory.Show(true);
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

        public virtual void Update()
        {
        }

        /// <summary>Turns the aiming line to where it is being aimed, while the player aims.</summary>
        protected void DrawTrajectory()
        {
            if (isActive)
                actionHandler.player.striker.trajectory.SetAngle(actionHandler.player.striker.trajectory.targetAngleY);
        }

        #region ButtonMethods
        /// <summary>Turns the aiming line, in degrees from straight ahead.</summary>
        public virtual void Aim(float angle)
        {
            if (isActive)
                actionHandler.player.striker.trajectory.SetAngle(angle);
        }

        public virtual void OnShoot(float power)
        {
            if (!isActive)
                return;
            actionHandler.strikerPowerAction.power = Mathf.Clamp01(power);
            actionHandler.ActivateAction(actionHandler.strikerPowerAction);
        }
        #endregion

        protected virtual void InputManager_onPointerDown()
        {
        }

        protected virtual void InputManager_onPointerUp()
        {
        }
    }
}
