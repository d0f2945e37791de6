/*
 * Drives a team's gameplay panel: SetTurnStart lights only the indicator of the seat whose turn it
 * is, SetTurnEnd turns them all off and empties the timer, and both emoji methods only play the
 * emoji's sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>
    /// A team's panel in the gameplay screen: whose turn it is, the time left and the emojis.
    /// </summary>
    public class PlayerTeamView : MonoBehaviour
    {
        [System.NonSerialized]
        public PlayerTeam team;
        public GameObject goKingCover;
        public Image imageCoinType;
        public Image imageTimer;
        public GameObject[] goTurnIndicators;

        public void Init(PlayerTeam team)
        {
            this.team = team;
        }

        /// <summary>
        /// A playerIndex outside 0 to Length-1, such as -1, leaves every indicator off.
        /// </summary>
        public void SetTurnStart(int playerIndex)
        {
            for (int i = 0; i < goTurnIndicators.Length; i++)
                goTurnIndicators[i].SetActive(i == playerIndex);
        }

        public void SetTurnEnd()
        {
            for (int i = 0; i < goTurnIndicators.Length; i++)
                goTurnIndicators[i].SetActive(false);
            SetTimer(0);
        }

        /// <summary>
        /// fill is an Image fill amount, so 0 shows an empty timer and 1 a full one.
        /// </summary>
        public void SetTimer(float fill)
        {
            imageTimer.fillAmount = fill;
        }

        public void ShowEmoji(int index)
        {
            SoundManager.Instance.PlayEmojiSFX(index);
        }

        public void ShowEmojiAtGameOver(int index)
        {
            SoundManager.Instance.PlayEmojiSFX(index);
        }
    }
}
