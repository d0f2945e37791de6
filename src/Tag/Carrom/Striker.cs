using System;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The striker a player shoots with. It shows at the player's side on the player's turn,
    /// aims along its trajectory and takes the force of a shot.
    /// </summary>
    [RequireComponent(typeof(Collider))]
    public class Striker : MonoBehaviour
    {
        [NonSerialized]
        public BasePlayer player;
        [NonSerialized]
        public StrikersDetails strikerDetail;
        public StrikerTrajectory trajectory;
        public SlingShot slingShot;
        /// <summary>The striker's look, turned with the aim.</summary>
        public Transform transformVisual;
        public PlayerAim playerAim { get; set; }
        public BasePlayer owner => player;
        public Vector3 lastForce;

        public void Init(BasePlayer player, StrikersDetails strikerDetail)
        {
            this.player = player;
            this.strikerDetail = strikerDetail;
        }

        public void Show(Action onShow)
        {
            Show(onShow, true);
        }

        /// <summary>Puts the striker on the player's baseline (unless told to stay) and hands over.</summary>
        public void Show(Action onShow, bool resetPosition)
        {
            if (resetPosition)
            {
                transform.position = player.side.transform.position;
                transform.rotation = player.side.transform.rotation;
            }
            gameObject.SetActive(true);
            if (onShow != null)
                onShow();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>Moves the striker there unless a piece lies in the way.</summary>
        public void SetStrikerIfPositionValid(Vector3 position)
        {
            float clearance = Carrom.Instance.coinRadius * 2;
            if (!Carrom.Instance.GetCoinsOnBoard().Exists(c => Vector3.Distance(c.transform.position, position) < clearance))
                transform.position = position;
        }

        /// <summary>The shot: the force goes along the aimed direction.</summary>
        public void AddForce(float force)
        {
            lastForce = Quaternion.Euler(0, trajectory.angle, 0) * transform.forward * force;
        }
    }
}
