using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>Holds the gameplay scene's screens.</summary>
    public class GameplayUIManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the last instance to wake; null until one has.
        /// </summary>
        public static GameplayUIManager Instance;

        public GameplayView gameplayView;
        public GameplayOriantation gameplayOriantation;

        private void Awake()
        {
            Instance = this;
        }
    }
}
