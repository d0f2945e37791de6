using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>A pocket: a piece or the striker that falls in is handed to the rules of the game.</summary>
    public class Hole : MonoBehaviour
    {
        public CarromHoleType holeType;

        /// <summary>Called by the physics engine when a piece or the striker enters the pocket.</summary>
        public void OnTriggerEnter(Collider other)
        {
            Coin coin = other.GetComponent<Coin>();
            if (coin != null)
            {
                SoundManager.Instance.PlayPocketSFX();
                GameManager.Instance.currentCarromGame.OnCoinPocketed(coin);
            }
            else if (other.GetComponent<Striker>() != null)
            {
                SoundManager.Instance.PlayWrongPocketSFX();
                GameManager.Instance.currentCarromGame.OnStrikerPocketed();
            }
        }
    }
}
