using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// The aiming line in front of the striker; its angle is turned about the striker, 0 being
    /// straight ahead from the player's side. The lines are the renderer's to draw; nothing is
    /// drawn here.
    /// </summary>
    public class StrikerTrajectory : MonoBehaviour
    {
        public float angle;
        /// <summary>The angle the line is being turned to; the aim action draws it there.</summary>
        public float targetAngleY;
        /// <summary>Turns with the aim; the circle marks where the line ends.</summary>
        public Transform circleHolder;
        public Transform circle;

        private void Awake()
        {
            circle.SetParent(circleHolder, false);
        }

        public void Show(bool isVisible)
        {
            gameObject.SetActive(true);
        }

        /// <summary>Turns the line by delta degrees.</summary>
        public void RotateTrajectory(float delta)
        {
            SetAngle(angle + delta);
        }

        /// <summary>Points the line at this angle, as the guide sweeping it does.</summary>
        public void LookTrajectory(float angle)
        {
            SetAngle(angle);
        }

        /// <summary>The line from the striker to where it hits.</summary>
        public void DrawLine0(Vector3 start, Vector3 end)
        {
        }

        /// <summary>The circle where the striker touches what it hits.</summary>
        public void SetCircle(Vector3 position)
        {
            circle.position = position;
        }

        /// <summary>The line the hit piece, or the striker off the border, goes on along.</summary>
        public void DrawLine1(Vector3 start, Vector3 end)
        {
        }

        /// <summary>Keeps aiming but draws nothing (the slingshot shows the aim instead).</summary>
        public void MakeItInvisible()
        {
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
