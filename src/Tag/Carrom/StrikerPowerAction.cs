using System.Collections;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The shot: the striker is hit with the chosen power, the pieces move for a while (a piece
    /// that falls in a pocket meanwhile is reported by the pocket), and once they rest the
    /// player's turn is over.
    /// </summary>
    public class StrikerPowerAction : PlayerAction
    {
        /// <summary>How long the pieces move after a full-power shot, in seconds.</summary>
        public float moveTime = 2f;
        public float power;
        public bool isHited;
        public bool isAllCoinStop;

        public override void Activate()
        {
            if (!isActive)
            {
                isActive = true;
                enabled = true;
                isHited = false;
                isAllCoinStop = false;
                OnHit();
            }
        }

        public override void Deactivate()
        {
            isActive = false;
            enabled = false;
        }

        public virtual void OnHit()
        {
            isHited = true;
            BasePlayer player = actionHandler.player;
            player.StopTimer();
            player.HitStriker(power);
            SoundManager.Instance.PlayStrikerSFX(power);
            player.OnMoveStart();
            EventManager.RaiseOnMoveStart();
            player.StartCoroutine(WaitForPiecesToRest());
        }

        private IEnumerator WaitForPiecesToRest()
        {
            yield return new WaitForSeconds(moveTime * Mathf.Max(power, 0.25f));
            isAllCoinStop = true;
            EventManager.RaiseOnMoveOver();
            OnPiecesRest();
        }

        /// <summary>The pieces rest: the turn is over.</summary>
        protected virtual void OnPiecesRest()
        {
            actionHandler.player.TurnOver();
        }
    }
}
