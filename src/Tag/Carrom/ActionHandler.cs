using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Holds a player's turn actions and keeps exactly one of them active; the null action is
    /// active between turns.
    /// </summary>
    public class ActionHandler : MonoBehaviour
    {
        [System.NonSerialized]
        public BasePlayer player;
        public PlayerAction nullAction;
        public StrikerAimAction strikerAimAction;
        public StrikerPowerAction strikerPowerAction;
        public PlayerAction rotateCoinsAction;
        [System.NonSerialized]
        public PlayerAction currentAction;

        public void Init(BasePlayer player)
        {
            this.player = player;
            nullAction.actionHandler = this;
            strikerAimAction.actionHandler = this;
            strikerPowerAction.actionHandler = this;
            rotateCoinsAction.actionHandler = this;
            // An action runs (gets its Update) only while it is the active one.
            strikerAimAction.enabled = false;
            strikerPowerAction.enabled = false;
        }

        public void ActivateAction(PlayerAction action)
        {
            if (currentAction != null && currentAction != action)
                currentAction.Deactivate();
            currentAction = action;
            action.Activate();
        }
    }
}
