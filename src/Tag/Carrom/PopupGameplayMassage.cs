/*
 * Shows a gameplay message in a popup, sizes the box to the text, and hides it three seconds after
 * the latest ShowView.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom {
    public class PopupGameplayMassage : MonoBehaviour {

        public Text textMassage;
        public PopUpAnimation popUpAnimation;

        private RectTransform rectTransformImagePopupBox;

        public void ShowView(string msg = "") {
			popUpAnimation.ShoView(string.Empty);
            textMassage.text = msg;
            rectTransformImagePopupBox = GetComponent<RectTransform>();
            // A message shown again restarts the timer of the one before.
            StopAllCoroutines();
            StartCoroutine(WaitAndHidePanel());
        }

        public void HideView() {
            popUpAnimation.HideView();
        }

        IEnumerator WaitAndHidePanel() {
            // The box is first set to the full 1080 width. After the end of the frame it is
            // resized to the text's width plus 200 at a fixed height of 60, so text 500 wide gives
            // a 700 x 60 box.
            rectTransformImagePopupBox.sizeDelta = new Vector2(1080, 60);
            yield return new WaitForEndOfFrame();
            rectTransformImagePopupBox.sizeDelta = new Vector2(textMassage.GetComponent<RectTransform>().sizeDelta.x + 200, 60);
            yield return new WaitForSeconds(3);
            HideView();
        }
    }
}
