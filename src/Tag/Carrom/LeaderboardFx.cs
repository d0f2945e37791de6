/*
 * Slides a row of content panels sideways so that one panel at a time sits at the parent's
 * starting spot, and cross-fades the selector images to mark the chosen one. Init, run from Awake,
 * sets the spacing to the distance between leftPoint and rightPoint and lines the panels up to the
 * right at that spacing. OnStrikerTypeSelect starts a half-second move of the parent plus one fade
 * per selector image. isContentParentMoving blocks further selections until the move ends, and
 * only then is currentIndex updated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    public class LeaderboardFx : MonoBehaviour
    {
        public GameObject contentParent;
        public GameObject leftPoint;
        public GameObject rightPoint;
        public AnimationCurve motionCurve;
        public GameObject[] contentObjects;
        public Image[] buttonSelectImages;

        private bool isContentParentMoving;
        private Vector3 contentParentStartPos;
        private float distnceBetweenContents;
        private int currentIndex = 0;

        private Color[] buttonSelectImagesColor;


        private void Awake()
        {
            Init();
        }

        public void ShowView()
        {

        }

        private void Init()
        {
            currentIndex = 0;
            isContentParentMoving = false;
            contentParentStartPos = contentParent.transform.position;
            distnceBetweenContents = Mathf.Abs(Vector3.Distance(leftPoint.transform.position, rightPoint.transform.position));
            for (int i = 0; i < contentObjects.Length; i++)
            {
                // Panel i is placed i spacings to the right of the parent's start. The later move
                // of the parent left by index spacings mirrors these offsets.
                contentObjects[i].transform.position = contentParentStartPos + Vector3.right * distnceBetweenContents * i;
            }
            buttonSelectImagesColor = new Color[buttonSelectImages.Length];
            for (int i = 0; i < buttonSelectImages.Length; i++)
            {
                buttonSelectImagesColor[i] = buttonSelectImages[i].color;
                Color color = buttonSelectImagesColor[i];
                // Alpha 1 - i makes selector 0 fully shown and selector 1 hidden at the start. The
                // original colours are saved first so that later fades reuse their RGB values.
                color.a = 1 - i;
                buttonSelectImages[i].color = color;
            }
        }

        IEnumerator FadeImage(float time, Image image, Color imageColor, float startAlpha, float targetAplha)
        {
            float i = 0.0f;
            float rate = (1.0f / time);
            Color targetColor = imageColor;
            Color startColor = imageColor;
            startColor.a = startAlpha;
            targetColor.a = targetAplha;
            while (i < 1.0f)
            {
                // Unscaled time keeps the fade running even when Time.timeScale is changed.
                // Color.Lerp clamps, so if i overshoots 1 the colour still ends on the target.
                i += Time.unscaledDeltaTime * rate;
                image.color = Color.Lerp(startColor, targetColor, i);
                yield return null;
            }
        }

        IEnumerator MoveContentParent(float time, int index)
        {
            float i = 0.0f;
            float rate = (1.0f / time);
            Vector3 startPos = contentParent.transform.position;
            Vector3 targetPos = contentParentStartPos + Vector3.right * distnceBetweenContents * -index;

            while (i < 1.0f)
            {
                i += Time.unscaledDeltaTime * rate;
                // The curve reshapes the progress, and LerpUnclamped lets curve values outside
                // 0..1 carry the parent past either end.
                contentParent.transform.position = Vector3.LerpUnclamped(startPos, targetPos, motionCurve.Evaluate(i));
                yield return null;
            }
            currentIndex = index;
            isContentParentMoving = false;

        }

        public void OnStrikerTypeSelect(int index)
        {
            if (currentIndex != index && !isContentParentMoving)
            {
                isContentParentMoving = true;
                StartCoroutine(MoveContentParent(0.5f, index));
                for (int i = 0; i < buttonSelectImages.Length; i++)
                {
                    // The fades use the old currentIndex, which is only updated when the move
                    // finishes. For example, going from 0 to 1, selector 1 fades from alpha 0 to 1
                    // and selector 0 fades from 1 to 0.
                    StartCoroutine(FadeImage(0.5f, buttonSelectImages[i], buttonSelectImagesColor[i], Mathf.Abs(index - i), Mathf.Abs(currentIndex - i)));
                }
            }
        }


    }
}
