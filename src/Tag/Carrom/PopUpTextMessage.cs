/*
 * Slides a background panel with a message from startPos to stayPos while fading it in through a
 * CanvasGroup. It then holds for stayTime seconds, slides on to endPos while fading out, and
 * deactivates the object. Animate starts this sequence, either from OnEnable with placeholder text
 * or from ShowView with the caller's text. Disabling stops the sequence and puts the panel back at
 * startPos with zero alpha, ready for the next run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Tag.Carrom {
    public class PopUpTextMessage : BaseView {
        public Image imageBG;
        public TextMeshProUGUI message;

        public AnimationCurve inCurve;
        public AnimationCurve outCurve;

        public Vector3 startPos;
        public Vector3 stayPos;
        public Vector3 endPos;
        private CanvasGroup cg;

        public bool canAnimateOnEnable = true;

        public float inSpeed = 1f;
        public float stayTime = 1f;
        public float outSpeed = 1f;

        /// <summary>
        /// The CanvasGroup comes from imageBG, so that object needs one for the fades and Reset to
        /// work.
        /// </summary>
        private void Awake() {
            cg = imageBG.GetComponent<CanvasGroup>();
        }

        private void OnEnable() {
            if (canAnimateOnEnable)
                Animate("Hello!");
        }

        private void OnDisable() {
            StopAllCoroutines();
            Reset();
        }

        public void ShowView(string message) {
            base.ShowView();
            Animate(message);
        }

        /// <summary>
        /// Stopping all coroutines first means a second message restarts the sequence rather than
        /// starting a second run that moves the same panel.
        /// </summary>
        public void Animate(string message = "message") {
            this.message.text = message;

            StopAllCoroutines();
            StartCoroutine(AnimateText(inSpeed, outSpeed));
        }

        public void Reset() {
            imageBG.transform.position = startPos;
            cg.alpha = 0;
        }

        [ContextMenu("Set Pos As Start")]
        private void SetThisPosAsStart() {
            startPos = transform.localPosition;
        }

        [ContextMenu("Set Pos As Stay")]
        private void SetThisPosAsStay() {
            stayPos = transform.localPosition;
        }

        [ContextMenu("Set Pos As End")]
        private void SetThisPosAsEnd() {
            endPos = transform.localPosition;
        }

        /// <summary>
        /// timeIn and timeOut are durations in seconds, since rate = 1 / time. With inSpeed 0.5 the
        /// rate is 2, and i reaches 1 after about 0.5 s, around 30 frames at 60 fps. A zero
        /// duration makes the rate infinite and ends the loop after its first pass.
        /// </summary>
        IEnumerator AnimateText(float timeIn, float timeOut) {
            float i = 0f;
            float rate = 1f / timeIn;
            SoundManager.Instance.PlayUITransitionClickSFX();
            while (i < 1f) {
                i += rate * Time.deltaTime;
                imageBG.transform.localPosition = Vector3.Lerp(startPos, stayPos, inCurve.Evaluate(i));
                cg.alpha = Mathf.Lerp(0f, 1f, inCurve.Evaluate(i));
                yield return 0;
            }

            yield return new WaitForSeconds(stayTime);
            SoundManager.Instance.PlayUITransitionClickSFX();
            i = 0f;
            rate = 1f / timeOut;
            while (i < 1f) {
                i += rate * Time.deltaTime;
                imageBG.transform.localPosition = Vector3.Lerp(stayPos, endPos, outCurve.Evaluate(i));
                cg.alpha = Mathf.Lerp(1f, 0f, inCurve.Evaluate(i));
                yield return 0;
            }
            // Deactivating fires OnDisable, which resets position and alpha for the next show.
            gameObject.SetActive(false);
        }
    }
}
