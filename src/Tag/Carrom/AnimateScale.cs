using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Pulses its object's scale up and back while enabled; clearing isAnimating starts the pulse
    /// over.
    /// </summary>
    public class AnimateScale : MonoBehaviour
    {
        public float scale = 1.1f;
        public float time = 0.5f;
        public bool isAnimating;

        private float timer;

        private void OnDisable()
        {
            isAnimating = false;
            transform.localScale = Vector3.one;
        }

        private void Update()
        {
            if (!isAnimating)
            {
                isAnimating = true;
                timer = 0;
            }
            timer += Time.deltaTime;
            transform.localScale = Vector3.one * Mathf.Lerp(1, scale, Mathf.PingPong(timer / time, 1));
        }
    }
}
