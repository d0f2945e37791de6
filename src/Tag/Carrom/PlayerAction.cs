using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// A step of a player's turn (aim, power). The action handler keeps one of them active.
    /// </summary>
    public class PlayerAction : MonoBehaviour
    {
        [System.NonSerialized]
        public ActionHandler actionHandler;
        public bool isActive;

        public virtual void Activate()
        {
            isActive = true;
        }

        public virtual void Deactivate()
        {
            isActive = false;
        }
    }
}
