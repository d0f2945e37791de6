using System;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The striker a player shoots with. It shows at the player's side on the player's turn and
    /// records the force of a shot.
    /// </summary>
    public class Striker : MonoBehaviour
    {
        public BasePlayer player;
        public StrikersDetails strikerDetail;
        public PlayerAim playerAim { get; set; }
        public float lastForce;

        public void Init(BasePlayer player, StrikersDetails strikerDetail)
        {
            this.player = player;
            this.strikerDetail = strikerDetail;
        }

        public void Show(Action onShow)
        {
            Show(onShow, true);
        }

        public void Show(Action onShow, bool resetPosition)
        {
            if (resetPosition)
                transform.position = player.side.transform.position;
            gameObject.SetActive(true);
            if (onShow != null)
                onShow();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void AddForce(float force)
        {
            lastForce = force;
        }
    }
}
