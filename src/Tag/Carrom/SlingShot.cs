using System;
using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The slingshot way of aiming: the band is pulled back from the striker, away from the
    /// point aimed at; the longer the pull, the harder the shot.
    /// </summary>
    public class SlingShot : MonoBehaviour
    {
        /// <summary>Where the player's finger pulls the band.</summary>
        public Collider area;
        public Transform band;
        public float power;

        public void Activate(Action onPull, bool isActive, Action onRelease)
        {
            gameObject.SetActive(isActive);
            power = 0;
        }

        /// <summary>Stretches the band to length, pulled away from target, at this power.</summary>
        public void RotateSlingShot(float length, float power, Vector3 target)
        {
            this.power = power;
            Vector3 away = transform.position - target;
            away.y = 0;
            if (away != Vector3.zero)
                band.rotation = Quaternion.LookRotation(away);
            band.localScale = new Vector3(1, 1, length);
        }
    }
}
