using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>The hint shown over the board during a turn.</summary>
    public class InGameTutorial : MonoBehaviour
    {
        public GameObject goHint;

        public void StartInGameTutorial()
        {
            goHint.SetActive(true);
        }

        public void StopInGameTutorial()
        {
            goHint.SetActive(false);
        }
    }
}
