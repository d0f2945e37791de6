using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The rules of a carrom game (black and white, or point based): what happens when a turn
    /// starts and ends, and who plays next.
    /// </summary>
    public class BaseCarromGame : MonoBehaviour
    {
        public CarromGame carromGame;

        public virtual void OnTurnStart()
        {
        }

        public virtual void OnTurnEnd()
        {
        }

        public virtual void StartNextTurn()
        {
        }
    }
}
