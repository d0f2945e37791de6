using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>
    /// Tells the player how many coins or notes they were given.
    /// </summary>
    public class RewardPopUpView : BaseView
    {
        public Text textCoins;
        public Text textNotes;

        public void ShowCoinView(int coins)
        {
            textCoins.gameObject.SetActive(true);
            textNotes.gameObject.SetActive(false);
            textCoins.text = coins.ToString();
            ShowView();
        }

        public void ShowNoteView(int notes)
        {
            textCoins.gameObject.SetActive(false);
            textNotes.gameObject.SetActive(true);
            textNotes.text = notes.ToString();
            ShowView();
        }
    }
}
