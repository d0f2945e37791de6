/*
 * Scene singleton, reached through lowercase instance, holding whether the tap-to-aim tutorial is
 * shown.
 */
using UnityEngine;

namespace Tag.Carrom
{
    public class TutorialManager : MonoBehaviour
    {
        public static TutorialManager instance;

        public bool isTaptoAimTutorialShow;

        private void Awake()
        {
            instance = this;
        }
    }
}
