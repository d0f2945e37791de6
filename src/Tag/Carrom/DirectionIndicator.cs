/*
 * Shows the striker's aim arrow. Update eases the sprite colour toward targetColor every frame, so
 * ChangeColor only sets a target and the change fades in, while ShowView sets the default colour
 * at once. EnableDirection and DisableDirection switch the scale directly between 1.2 and 1. The
 * coroutines instead scale the arrow to 1 or to 0 over a given time.
 */
using UnityEngine;
using System.Collections;

namespace Tag.Carrom
{
    public class DirectionIndicator : MonoBehaviour
    {
        public AnimationCurve scaleAnimationCurve;
        public float scaleanimationSpeed;
        public float rotationSpeed;
        public Transform arrowParent;
        public SpriteRenderer _sprite;
        public Color defaultColor;
        public Color invalidColor;
        private float colorSwitchSpeed = 10;

        private Vector3 startScale;
        private Vector3 targetScale;

        private bool isDirectionIndicatorEnabling;
        private bool isDirectionIndicatorDisabling;

        private float tempTimer;

        private Coroutine enableCoroutine;
        private Coroutine disableCoroutine;

        private Color targetColor;

        private void Start()
        {
            tempTimer = 0;
            startScale = Vector3.one;
            targetColor = defaultColor;
        }

        private void Update()
        {
            // A lerp factor of deltaTime × 10 closes about a sixth of the remaining gap per frame
            // at 60 fps.
            _sprite.color = Color.Lerp(_sprite.color, targetColor, Time.deltaTime * colorSwitchSpeed);
        }

        public void ShowView()
        {
            // Setting both the colour and its target skips the fade.
            _sprite.color = defaultColor;
            targetColor = defaultColor;
            gameObject.SetActive(true);
        }

        public void HideView()
        {
            gameObject.SetActive(false);
        }

        public void EnableDirection()
        {
            transform.localScale = Vector3.one * 1.2f;
        }

        public void DisableDirection()
        {
            transform.localScale = Vector3.one;
            // Restores the valid colour as well as the normal scale.
            ChangeColor(true);
        }

        public void ResetDirection()
        {
        }

        public void ChangeColor(bool isValid)
        {
            // Retargets only when the current colour is not already the wanted one.
            if (isValid && _sprite.color != defaultColor)
                targetColor = defaultColor;
            else if (!isValid && _sprite.color != invalidColor)
                targetColor = invalidColor;
        }

        private IEnumerator EnableAnimation(float time)
        {
            isDirectionIndicatorEnabling = true;
            isDirectionIndicatorDisabling = false;

            // The arrow parent starts at 60% of unit scale.
            arrowParent.localScale = startScale * 0.6f;

            tempTimer = 0;

            float timer = 0;
            float rate = 1 / time;

            Vector3 tempStartScale = transform.localScale;

            // The timer adds deltaTime / time each frame, so the lerp reaches 1 after time
            // seconds; 0.25 takes about 15 frames at 60 fps.
            while (timer < 1)
            {
                timer += Time.deltaTime * rate;
                transform.localScale = Vector3.Lerp(tempStartScale, Vector3.one, timer);
                yield return null;
            }
        }

        private IEnumerator DisableAnimation(float time)
        {
            isDirectionIndicatorEnabling = false;
            isDirectionIndicatorDisabling = true;

            float timer = 0;
            float rate = 1 / time;

            Vector3 tempStartScale = transform.localScale;

            while (timer < 1)
            {
                timer += Time.deltaTime * rate;
                // Shrinks from the current scale to zero over time seconds.
                transform.localScale = Vector3.Lerp(tempStartScale, Vector3.zero, timer);
                yield return null;
            }
        }
    }
}
