/*
 * Wraps a prompt to watch a video ad. ShowView stores the caller's callback and shows the view
 * fully opaque. OnYes requests the video through NORRERIA.instance.ShowVideo. On the result the
 * view fades out and the callback gets the completion flag.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Tag.Carrom
{
    public class WatchAdView : BaseView
    {
        Action<bool> onWatched;

        public void ShowView(Action<bool> onWatched)
        {
            this.onWatched = onWatched;
            base.ShowView();
            transform.GetComponent<CanvasGroup>().alpha = 1;
        }
        public override void HideView()
        {
            StartCoroutine(WaitAndHide());
        }

        /// <summary>
        /// With rate 5, i reaches 1 after about 0.2 s of frames, taking alpha from 1 to 0; ShowView
        /// restores alpha to 1 for the next showing.
        /// </summary>
        IEnumerator WaitAndHide()
        {
            float i = 0;
            float rate = 5;
            var cg = transform.GetComponent<CanvasGroup>();
            while (i < 1)
            {
                i += Time.deltaTime * rate;
                cg.alpha = Mathf.Lerp(1, 0, i);
                yield return null;
            }
            base.HideView();
        }

        void OnVideoWatched(bool isAdComplated)
        {
            HideView();
            onWatched?.Invoke(isAdComplated);
        }

        public void OnYes()
        {
            NORRERIA.instance.ShowVideo("watch_ad_button", OnVideoWatched);
        }
    }
}
