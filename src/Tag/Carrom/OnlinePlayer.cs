/*
 * Networked player base that gives turn sound and vibration only on the local player's turn. It
 * can also show a waiting-for-player panel after a 3 second delay, which HideWaitingForPlayer
 * cancels and hides.
 */
using UnityEngine;
using System.Collections;

namespace Tag.Carrom
{
    public class OnlinePlayer : BasePlayer
    {
        public NetworkPlayerData networkPlayerData;

        private Coroutine coroutineDoCheckForShowWaitingForPlayer;

        public override void TurnStart(bool isFirstTurn = false)
        {
            base.TurnStart(isFirstTurn);
            if (networkPlayerData.isLocal)
            {
                SoundManager.Instance.PlayPlayerTurnSFX();
                Vibration.Vibrate(150);
            }
        }

        public void CheckForShowWaitingForPlayer()
        {
            // A second call replaces the stored handle, so only the latest delay can be stopped.
            coroutineDoCheckForShowWaitingForPlayer = StartCoroutine(DoCheckForShowWaitingForPlayer());
        }

        public void HideWaitingForPlayer()
        {
            // The panel is hidden whether or not the delay has already run out.
            if (coroutineDoCheckForShowWaitingForPlayer != null)
                StopCoroutine(coroutineDoCheckForShowWaitingForPlayer);

            GameplayUIManager.Instance.gameplayView.goWaitingForPlayer.HideView();
        }

        private IEnumerator DoCheckForShowWaitingForPlayer()
        {
            yield return new WaitForSeconds(3);

            GameplayUIManager.Instance.gameplayView.goWaitingForPlayer.ShoView(string.Empty);
        }
    }
}
