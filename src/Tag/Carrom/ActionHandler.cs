using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Holds a player's turn actions and keeps exactly one of them active; the null action is
    /// active between turns.
    /// </summary>
    public class ActionHandler : MonoBehaviour
    {
        public BasePlayer player;
        public PlayerAction nullAction;
        public StrikerAimAction strikerAimAction;
        public StrikerPowerAction strikerPowerAction;
        public PlayerAction currentAction;

        public void Init(BasePlayer player)
        {
            this.player = player;
            nullAction.actionHandler = this;
            strikerAimAction.actionHandler = this;
            strikerPowerAction.actionHandler = this;
        }

        public void ActivateAction(PlayerAction action)
        {
            if (currentAction != null)
                currentAction.Deactivate();
            currentAction = action;
            action.Activate();
        }
    }
}
