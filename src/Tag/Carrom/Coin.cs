using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>A piece on the board: white, black or the king.</summary>
    public class Coin : MonoBehaviour
    {
        public CoinType type;

        /// <summary>Takes the piece off the board once it is pocketed.</summary>
        public void Deactivate()
        {
            gameObject.SetActive(false);
        }
    }
}
