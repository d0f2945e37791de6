using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The board turned by the player whose turn it is, mirrored from that player's client; once
    /// the turn is done the player aims.
    /// </summary>
    public class PunRotateCoinsAction : PlayerAction
    {
        public float carromRotationY;

        private void Update()
        {
            if (isActive)
                Carrom.Instance.transform.localEulerAngles = new Vector3(0, carromRotationY, 0);
        }

        public void OnRotationDoneReceive()
        {
            actionHandler.ActivateAction(actionHandler.strikerAimAction);
        }
    }
}
