/*
 * A popup that shows one reward, either coins or notes. Each Show method stores its own amount,
 * zeroes the other and shows only its own text. OnCollect then hides the popup and adds whichever
 * amount is above zero to the player data.
 */
using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>
    /// Tells the player how many coins or notes they were given, and adds them when collected.
    /// </summary>
    public class RewardPopUpView : BaseView
    {
        public Text textCoins;
        public Text textNotes;

        private int coins;
        private int notes;

        public void ShowCoinView(int coins)
        {
            this.coins = coins;
            notes = 0;
            textCoins.gameObject.SetActive(true);
            textNotes.gameObject.SetActive(false);
            textCoins.text = coins.ToString();
            ShowView();
        }

        public void ShowNoteView(int notes)
        {
            this.notes = notes;
            coins = 0;
            textCoins.gameObject.SetActive(false);
            textNotes.gameObject.SetActive(true);
            textNotes.text = notes.ToString();
            ShowView();
        }

        #region ButtonMethods
        public void OnCollect()
        {
            SoundManager.Instance.PlayButtonSFX();
            HideView();
            if (coins > 0)
            {
                DataManager.Instance.playerData.AddCoin(coins, false);
                // This comes after AddCoin because TopBarView.AddCoins counts up to the balance
                // the player data already holds.
                UIManager.Instance.topBarView.AddCoins(coins, true);
            }
            if (notes > 0)
            {
                DataManager.Instance.playerData.AddNotes(notes, false);
            }
            // Zeroed so that a second collect press adds nothing until a Show method sets a new
            // amount.
            coins = notes = 0;
        }
        #endregion
    }
}
