using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>Holds the camera that looks at the board.</summary>
    public class CameraManager : MonoBehaviour
    {
        public static CameraManager Instance;

        public Camera camera;

        private void Awake()
        {
            Instance = this;
        }
    }
}
