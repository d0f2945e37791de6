/*
 * Keeps the top bar's coin, note and picture displays in step with the player data. While enabled
 * it listens to EventManager's change events and refreshes all three at once, and it unsubscribes
 * when disabled. AddCoins animates a coin gain by counting the shown number from the old balance
 * up to the current one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>The player's coins, notes and picture over the menus.</summary>
    public class TopBarView : BaseView
    {
        public Text textCoins;
        public Text textNotes;
        public Image imageProfile;
        public ParticleSystem effectCoin;

        private void OnEnable()
        {
            EventManager.onCoinChange += SetCoins;
            EventManager.onNoteChange += SetNotes;
            EventManager.onProfilePicChange += SetPicture;
            SetCoins(DataManager.Instance.playerData.coins);
            SetNotes(DataManager.Instance.playerData.notes);
            SetPicture(DataManager.Instance.playerData.spritePicture);
        }

        private void OnDisable()
        {
            EventManager.onCoinChange -= SetCoins;
            EventManager.onNoteChange -= SetNotes;
            EventManager.onProfilePicChange -= SetPicture;
        }

        /// <summary>Counts the shown balance up to the player's, which already holds the added coins.</summary>
        public void AddCoins(int coins, bool playEffect)
        {
            if (playEffect)
                effectCoin.Play();
            // A coroutine can't be started on an inactive object, so the final balance is set
            // directly instead.
            if (gameObject.activeInHierarchy)
                StartCoroutine(CountCoins(DataManager.Instance.playerData.coins - coins, DataManager.Instance.playerData.coins));
            else
                SetCoins(DataManager.Instance.playerData.coins);
        }

        private IEnumerator CountCoins(int from, int to)
        {
            // t grows by twice the frame time, so the count lasts about 0.5 s; counting from 100
            // to 200, t = 0.25 shows 125.
            for (float t = 0; t < 1; t += Time.deltaTime * 2)
            {
                SetCoins((int)Mathf.Lerp(from, to, t));
                yield return null;
            }
            // The loop stops before t reaches 1, so the exact final value is set here.
            SetCoins(to);
        }

        private void SetCoins(int coins)
        {
            textCoins.text = coins.ToString();
        }

        private void SetNotes(int notes)
        {
            textNotes.text = notes.ToString();
        }

        private void SetPicture(Sprite picture)
        {
            imageProfile.sprite = picture;
        }
    }
}
