using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The aiming line in front of the striker; its angle is turned about the striker, 0 being
    /// straight ahead from the player's side.
    /// </summary>
    public class StrikerTrajectory : MonoBehaviour
    {
        public float angle;
        /// <summary>The angle the line is being turned to; the aim action draws it there.</summary>
        public float targetAngleY;
        public bool isVisible;
        /// <summary>Turns with the aim; the circle marks where the line ends.</summary>
        public Transform circleHolder;
        public Transform circle;

        private void Awake()
        {
            circle.SetParent(circleHolder, false);
        }

        public void Show(bool isVisible)
        {
            this.isVisible = isVisible;
            gameObject.SetActive(true);
        }

        /// <summary>Keeps aiming but draws nothing (the slingshot shows the aim instead).</summary>
        public void MakeItInvisible()
        {
            isVisible = false;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetAngle(float angle)
        {
            this.angle = angle;
            targetAngleY = angle;
            transform.localEulerAngles = new Vector3(0, angle, 0);
        }
    }
}
