using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>The on-board tutorial's last step, shown once the player pockets the piece.</summary>
    public class FinalTutorialManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the last instance to wake.
        /// </summary>
        public static FinalTutorialManager _instance;

        public bool isCoinPocket;
        public ParticleSystem effectPocketGuide;
        public PopUpAnimation finalStep;

        private void Awake()
        {
            _instance = this;
        }

        private void Start()
        {
            effectPocketGuide.Play();
        }

        public void ShowTutorialFinalStep()
        {
            // When no piece was pocketed, the final step opens with an empty message.
            finalStep.ShoView(isCoinPocket ? "Well done!" : string.Empty);
        }
    }
}
