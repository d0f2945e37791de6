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
        public bool isVisible;

        public void Show(bool isVisible)
        {
            this.isVisible = isVisible;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void SetAngle(float angle)
        {
            this.angle = angle;
            transform.localEulerAngles = new Vector3(0, angle, 0);
        }
    }
}
