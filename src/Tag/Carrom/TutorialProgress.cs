/*
 * Animates the tutorial's step progress. ShowView unlocks the first step button and starts its
 * animation. Each step fills its check mark, then fills the connector line to the next step, and
 * then unlocks the next step button. Step 2 counts as the last step and stops after its check
 * fill.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Tag.Carrom
{
    public class TutorialProgress : BaseView
    {
        public Button[] buttonStepBg;
        public Image[] imageCheckFill;
        public Image[] imageStepConnectFill;

        public override void ShowView()
        {
            base.ShowView();
            buttonStepBg[0].interactable = true;
            StartStepCompleteAnimation(0);
        }

        public void StartStepCompleteAnimation(int index)
        {
            // Index 2 skips the connector fill, so no button beyond index 2 is ever unlocked here.
            if (index == 2)
                StartCoroutine(AnimateImageCheckFill(0.45f, index, true));
            else
                StartCoroutine(AnimateImageCheckFill(0.45f, index));
        }

        private IEnumerator AnimateImageCheckFill(float time, int index, bool isLastStep = false)
        {
            float i = 0.0f;
            float rate = 1.0f / time;

            Image image = imageCheckFill[index];

            image.gameObject.SetActive(true);

            while (i < 1)
            {
                i += Time.deltaTime * rate;
                // Lerp clamps i to 1, so the fill ends exactly full after roughly 0.45 s.
                image.fillAmount = Mathf.Lerp(0, 1, i);
                yield return null;
            }

            if (!isLastStep)
                StartCoroutine(AnimateImageLineFill(0.45f, index));
        }

        private IEnumerator AnimateImageLineFill(float time, int index)
        {
            float i = 0.0f;
            float rate = 1.0f / time;

            Image image = imageStepConnectFill[index];

            while (i < 1)
            {
                i += Time.deltaTime * rate;
                image.fillAmount = Mathf.Lerp(0, 1, i);
                yield return null;
            }

            // buttonStepBg needs at least index + 2 entries for this access.
            buttonStepBg[index + 1].interactable = true;
        }
    }
}
