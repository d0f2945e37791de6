/*
 * Animates coin icons on a UI canvas, moving them between a board position and a team panel, or
 * between two world points. Each Show overload places an Image for the coin type at a canvas
 * position converted from world space. It then starts a coroutine that slides the image over
 * animationTime seconds and chains into AnimateObjectScale. That stage may pop the image along
 * curveScale, then hides it and runs the callback. Inactive images in the white and black arrays
 * form the free pool, while the king uses its single image.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace Tag.Carrom
{
	public class CoinPocketFeedbackView : MonoBehaviour
	{
		public Canvas canvas;
		public Camera uiCamera;

		public Image[] imageCoinWhite;
		public Image[] imageCoinBlack;
		public Image imageCoinKing;
		public AnimationCurve curveScale;
		private float animationTime = 0.4f;

		public void Show (CoinType coinType, Vector3 worldPos, PlayerTeamView toView)
		{
			// The image starts where the coin was pocketed; only the king flies to the team's king
			// cover, and white or black coins fly to the team's coin-type image, with the scale
			// pop on and no callback.
			GameObject image = SetImagerAnchorPosition (coinType, worldPos);

			if (coinType == CoinType.KING) {
				StartCoroutine (AnimateCoinMovePocketToImageType (animationTime, image, image.transform.position,
					toView.goKingCover.transform.position, null, true));

			} else {
				StartCoroutine (AnimateCoinMovePocketToImageType (animationTime, image, image.transform.position,
					toView.imageCoinType.transform.position, null, true));
			}

		}

		public void Show (CoinType coinType, PlayerTeamView fromView,
		                  Vector3 toWorldPos, System.Action onComplete)
		{
			GameObject image = SetImagerAnchorPosition (coinType, toWorldPos);

			// Reverse direction: the image starts at the team panel and ends at the converted
			// world point, with no scale pop; onComplete runs after the image is hidden.
			StartCoroutine (AnimateCoinMovePocketToImageType (animationTime, image, fromView.imageCoinType.transform.position, image.transform.position, onComplete, false));
		}

		public void Show (CoinType coinType, Vector3 fromWorldPos,
						  Vector3 toWorldPos, System.Action onComplete)
		{
			GameObject image = SetImagerAnchorPosition (coinType, fromWorldPos);

			// fromPos is read now because, for white and black, the image is still inactive and
			// the next call may return and reposition the same one.
			Vector3 fromPos = image.transform.position;

			GameObject imageTo = SetImagerAnchorPosition (coinType, toWorldPos);

			Vector3 toPos = imageTo.transform.position;

			StartCoroutine (AnimateCoinMovePocketToImageType (animationTime, image, fromPos, toPos, onComplete, false));
		}

		private GameObject SetImagerAnchorPosition (CoinType coinType, Vector3 pos)
		{
			if (coinType == CoinType.WHITE) {
				Image whiteImage = GetAvailableWhiteCoin ();
				whiteImage.rectTransform.anchoredPosition = GetScreenPosition (pos);
				return whiteImage.gameObject;
			}
			if (coinType == CoinType.BLACK) {
				Image blackImage = GetAvailableBlackCoin ();
				blackImage.rectTransform.anchoredPosition = GetScreenPosition (pos);
				return blackImage.gameObject;
			}
			if (coinType == CoinType.KING) {
				imageCoinKing.rectTransform.anchoredPosition = GetScreenPosition (pos);
				return imageCoinKing.gameObject;
			}
			return null;
		}

		/// <summary>
		/// First inactive image counts as free; an image stays taken while active, from the start
		/// of its move until AnimateObjectScale hides it.
		/// </summary>
		private Image GetAvailableWhiteCoin ()
		{
			for (int i = 0; i < imageCoinWhite.Length; i++) {
				if (!imageCoinWhite [i].gameObject.activeSelf) {
					return imageCoinWhite [i];
				}
			}
			return null;
		}

		private Image GetAvailableBlackCoin ()
		{
			for (int i = 0; i < imageCoinBlack.Length; i++) {
				if (!imageCoinBlack [i].gameObject.activeSelf) {
					return imageCoinBlack [i];
				}
			}
			return null;
		}

		Vector3 GetWorldToUIPosition (Vector3 pos)
		{
			Vector3 WorldObject_ScreenPosition;
			float canvasW = canvas.GetComponent<RectTransform> ().sizeDelta.x, canvasH = canvas.GetComponent<RectTransform> ().sizeDelta.y;
			float x_Screen_Normalized = (Camera.main.WorldToScreenPoint (pos).x / Screen.width);
			float y_Screen_Normalized = (Camera.main.WorldToScreenPoint (pos).y / Screen.height);
			WorldObject_ScreenPosition = new Vector3 ((canvasW * x_Screen_Normalized) - (canvasW / 2),
				(y_Screen_Normalized * canvasH) - (canvasH / 2));

			return WorldObject_ScreenPosition;
		}

		/// <summary>
		/// Normalizes the screen point, then scales it to the canvas and subtracts half, giving an
		/// offset from the canvas centre; e.g. on a 1080x1920 canvas the screen centre maps to
		/// (0,0) and the bottom-left corner to (-540,-960).
		/// </summary>
		private Vector3 GetScreenPosition (Vector3 position)
		{
			Vector3 WorldObject_ScreenPosition;
			float canvasW = canvas.GetComponent<RectTransform> ().sizeDelta.x, canvasH = canvas.GetComponent<RectTransform> ().sizeDelta.y;
			float x_Screen_Normalized = (Camera.main.WorldToScreenPoint (position).x / Screen.width);
			float y_Screen_Normalized = (Camera.main.WorldToScreenPoint (position).y / Screen.height);
			WorldObject_ScreenPosition = new Vector3 ((canvasW * x_Screen_Normalized) - (canvasW / 2),
				(y_Screen_Normalized * canvasH) - (canvasH / 2));

			return WorldObject_ScreenPosition;
		}

		IEnumerator AnimateCoinMovePocketToImageType (float time, GameObject obj,
													  Vector3 startPos, Vector3 endPos,
													  System.Action action = null, bool canPlay = false)
		{
			// Both ends go into the parent's local space so that lerping localPosition traces a
			// straight line between the world points.
			startPos = obj.transform.parent.InverseTransformPoint (startPos);
			endPos = obj.transform.parent.InverseTransformPoint (endPos);
			float i = 0;
			float rate = 1 / time;
			if (!obj.activeSelf) {
				obj.SetActive (true);
			}
			// i rises from 0 to 1 at 1/time per second; at 0.4 s it covers about 0.04 per frame at
			// 60 fps, and Vector3.Lerp clamps any overshoot on the last frame to endPos.
			while (i < 1) {
				i += Time.deltaTime * rate;
				obj.transform.localPosition = Vector3.Lerp (startPos, endPos, i);
				yield return null;
			}

			// A second coroutine runs the 0.15 s scale stage, which also hides the image and fires
			// the callback.
			StartCoroutine (AnimateObjectScale (0.15f, obj, action, canPlay));
		}

		IEnumerator AnimateObjectScale (float time, GameObject obj, System.Action action = null, bool canPlay = false)
		{
			float i = 0;
			float rate = 1 / time;
			// With canPlay false the pop is skipped, so the image is hidden and returned to the
			// pool on the first step.
			if (canPlay) {
				while (i < 1) {
					i += Time.deltaTime * rate;
					obj.transform.localScale = Vector3.one * curveScale.Evaluate (i);
					yield return null;
				}
			}

			if (obj.activeSelf) {
				obj.SetActive (false);
			}
			if (action != null) {
				action ();
			}
		}
	}
}
