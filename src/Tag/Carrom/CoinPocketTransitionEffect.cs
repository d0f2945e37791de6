/*
 * Holds a canvas, coin images and per-player reference objects, and when
 * StartCoinPocketTransitionEffect is called it reads the coin counts of the local team and of its
 * opponent from the current game mode.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Tag.Carrom
{
	public class CoinPocketTransitionEffect : MonoBehaviour
	{
		public Canvas canvas;
		public Image[] imageCoinWhite;
		public Image[] imageCoinBlack;
		public Image imageCoinKing;
		[Header("Objects Position Reference")]
		public GameObject[] objectPlayerCoinType;
		public GameObject[] objectPlayerKing;

		public void StartCoinPocketTransitionEffect ()
		{
			int cMyCount =GameManager.Instance.currentGameMode.myTeam.view.team.GetCoinCount(); 
			int cOpCount = GameManager.Instance.currentGameMode.GetOpponentTeam(GameManager.Instance.currentGameMode.myTeam).view.team.GetCoinCount();
		}
      

		/// <summary>
		/// Converts a world point to an offset from the given canvas's centre by normalizing its
		/// screen position and scaling by the canvas size.
		/// </summary>
		private Vector3 GetWorldToUIPosition (Vector3 pos,Canvas canvas)
		{
			Vector3 WorldObject_ScreenPosition;
			float canvasW = canvas.GetComponent<RectTransform> ().sizeDelta.x, canvasH = canvas.GetComponent<RectTransform> ().sizeDelta.y;
			float x_Screen_Normalized = (Camera.main.WorldToScreenPoint (pos).x / Screen.width);
			float y_Screen_Normalized = (Camera.main.WorldToScreenPoint (pos).y / Screen.height);
			WorldObject_ScreenPosition = new Vector3 ((canvasW * x_Screen_Normalized) - (canvasW / 2),
				(y_Screen_Normalized * canvasH) - (canvasH / 2));

			return WorldObject_ScreenPosition;
		}
	}
}
