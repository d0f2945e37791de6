/*
 * Slides a help panel in from the left when shown and back out before hiding, shaped by
 * motionCurve over animationTime seconds. Awake records the content's placed position as the
 * target and a point five units left of this view as the off-screen start. OK or the Escape key
 * plays the reverse slide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    public class HelpView : BaseView
    {
        public AnimationCurve motionCurve;
        public GameObject mainContent;
        public float animationTime;

        private Vector3 startPos;
        private Vector3 pos;

        private void Awake()
        {
            Initialize();
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnOK();
            }
        }

        public override void ShowView()
        {
            base.ShowView();
            Reset();
        }

        private void Reset()
        {
            // Snapping to the start first makes each opening slide begin from the same point.
            mainContent.transform.position = startPos; 
            StartCoroutine(ShowPannelMoveAnimation(startPos, pos));
        }
        private void Initialize()
        {
            pos = mainContent.transform.position;
            startPos = transform.position - Vector3.right * 5;
        }

        /// <summary>
        /// When isClosing is true this is the outgoing slide, and the view hides only after the
        /// motion ends.
        /// </summary>
        IEnumerator ShowPannelMoveAnimation(Vector3 start, Vector3 end, bool isClosing = false)
        {
            var i = 0.0f;
            var rate = 1.0f / animationTime;
            while (i < 1.0f)
            {
                // i runs from 0 to 1 over animationTime seconds, and motionCurve turns it into the
                // blend between start and end.
                i += Time.deltaTime * rate;
                mainContent.transform.position = Vector3.Lerp(start, end, motionCurve.Evaluate(i));
                yield return 0;
            }
            if (isClosing)
            {
                HideView();
            }
        }

        public void OnOK()
        {
            SoundManager.Instance.PlayButtonSFX();
            StartCoroutine(ShowPannelMoveAnimation(pos, startPos, true));
        }
    }
}
