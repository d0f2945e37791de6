using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>
    /// A level button of the map: played levels are done, the current one is marked and glows,
    /// later ones are locked. The line leads on to the next level.
    /// </summary>
    public class Level : MonoBehaviour
    {
        public int levelNumber;
        public Text textLevelNumber;
        public Image imageCurrentlevel;
        public Image imageLine;
        public GameObject goLocked;
        public GameObject goDone;
        public GameObject goGlow;

        public void UpdateButton()
        {
            int currentLevelNumber = DataManager.Instance.levelModeData.currentLevelNumber;
            textLevelNumber.text = levelNumber.ToString();
            goLocked.SetActive(levelNumber > currentLevelNumber);
            goDone.SetActive(levelNumber < currentLevelNumber);
            imageCurrentlevel.gameObject.SetActive(levelNumber == currentLevelNumber);
            goGlow.SetActive(levelNumber == currentLevelNumber);
            SetLineProgress(levelNumber < currentLevelNumber ? 0 : 1);
        }

        /// <summary>1 is the line still to walk, 0 the line walked.</summary>
        public void SetLineProgress(float progress)
        {
            imageLine.fillAmount = progress;
        }

        public void FadeDestroyGlow(float time)
        {
            goGlow.SetActive(false);
        }

        public void FadeInstantiateGlow(float time)
        {
            goGlow.SetActive(true);
        }

        /// <summary>Chooses this level as the one to play, without the button sound.</summary>
        public void OnLevelWithoutSound()
        {
            LevelManager.Instance.currentLevel = new LevelData { levelNumber = levelNumber };
        }
    }
}
