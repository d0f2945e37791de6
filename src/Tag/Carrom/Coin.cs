using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>A piece on the board: white, black or the king.</summary>
    [RequireComponent(typeof(Collider))]
    public class Coin : MonoBehaviour
    {
        public CoinType type;
        public ParticleSystem effectShine;

        /// <summary>Takes the piece off the board once it is pocketed.</summary>
        public void Deactivate()
        {
            gameObject.SetActive(false);
        }

        /// <summary>The pieces the player whose turn it is may pocket shine.</summary>
        public void SetShine(bool isShining)
        {
            if (isShining)
                effectShine.Play();
            else
                effectShine.Stop();
        }
    }
}
