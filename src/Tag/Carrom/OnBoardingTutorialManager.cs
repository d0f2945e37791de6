using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>The on-board tutorial's layers: what the aiming line hits, pieces and the border.</summary>
    public class OnBoardingTutorialManager : MonoBehaviour
    {
        public static OnBoardingTutorialManager instance;

        public LayerMask maskTrajectory;
        public LayerMask maskCoin;
        public LayerMask maskBorder;

        private void Awake()
        {
            instance = this;
        }
    }
}
