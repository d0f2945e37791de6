/*
 * Shows a bare text message with a timed motion. It moves the text from startPos to stayPos while
 * fading it in, waits stayTime, moves it to endPos while fading it out, and then deactivates
 * itself. The CanvasGroup is read from the message object in Awake, so that object needs one for
 * the fades and Reset to work. Each new Animate call restarts the sequence from the start with its
 * text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Tag.Carrom {
    public class PopUpTextMessageWithoutBg : BaseView {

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

        private void Awake() {
            cg = message.GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// If activation comes through ShowView, its own Animate call then replaces this default
        /// text and restarts the sequence.
        /// </summary>
        private void OnEnable() {
            if (canAnimateOnEnable)
                Animate("Player is currently playing");
        }

        /// <summary>
        /// This also ends a run cut short by deactivation and leaves the text at startPos with zero
        /// alpha.
        /// </summary>
        private void OnDisable() {
            StopAllCoroutines();
            Reset();
        }

        public void ShowView(string message) {
            base.ShowView();
            Animate(message);
        }

        public void Animate(string message = "message") {
            this.message.text = message;

            StopAllCoroutines();
            StartCoroutine(AnimateText(inSpeed, outSpeed));
        }

        public void Reset() {
            message.transform.position = startPos;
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

        IEnumerator AnimateText(float timeIn, float timeOut) {
            float i = 0f;
            float rate = 1f / timeIn;
            SoundManager.Instance.PlayUITransitionClickSFX();
            while (i < 1f) {
                // i can pass 1 on the last frame, for example 0.98 + 0.033. Lerp clamps any curve
                // value above 1, so the text does not go past stayPos.
                i += rate * Time.deltaTime;
                message.transform.localPosition = Vector3.Lerp(startPos, stayPos, inCurve.Evaluate(i));
                cg.alpha = Mathf.Lerp(0f, 1f, inCurve.Evaluate(i));
                yield return 0;
            }

            yield return new WaitForSeconds(stayTime);
            SoundManager.Instance.PlayUITransitionClickSFX();
            i = 0f;
            rate = 1f / timeOut;
            while (i < 1f) {
                i += rate * Time.deltaTime;
                message.transform.localPosition = Vector3.Lerp(stayPos, endPos, outCurve.Evaluate(i));
                cg.alpha = Mathf.Lerp(1f, 0f, inCurve.Evaluate(i));
                yield return 0;
            }
            // This fires OnDisable, which stops this coroutine and resets the text for the next
            // show.
            gameObject.SetActive(false);
        }
    }
}
