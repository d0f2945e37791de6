/*
 * Plays the opponent-found intro: two player panels slide in vertically, their coin panels slide
 * in horizontally, the versus text shrinks away, the prize display grows in, and counters tick the
 * prize up and the entry fees down. Awake stores each object's placed position as its rest point
 * and derives off-screen start points from it. ShowView resets everything to those start points.
 * StartCoinAnimation then launches two chains, and each coroutine in a chain starts the next one
 * when it ends. Timing uses unscaled time, so the animation runs even when Time.timeScale is zero.
 */
using System.Collections;
using UnityEngine;
using TMPro;

namespace Tag.Carrom
{
	public class FindingOpponentFx : MonoBehaviour
	{
		public GameObject[] playerObjects;
		public GameObject[] playerCoinObjects;
		public AnimationCurve motionCurve;
		public AnimationCurve scaleCurve;
		public ParticleSystem[] coinEffects;
		public float motionAnimationTime;
		public TextMeshProUGUI matchPrizeCoin;
		public TextMeshProUGUI[] entryFeeCoin;
		public TextMeshProUGUI vsText;
		public GameObject coinImageAndText;

		private Vector3[] playerObjectPos;
		private Vector3[] playerObjectStartPos;
		private Vector3[] playerCoinObjectPos;
		private Vector3[] playerCoinObjectStartPos;

		private void Awake()
		{
			playerObjectPos = new Vector3[playerObjects.Length];
			playerObjectStartPos = new Vector3[playerObjects.Length];
			playerCoinObjectPos = new Vector3[playerCoinObjects.Length];
			playerCoinObjectStartPos = new Vector3[playerCoinObjects.Length];

			// Later code uses indices 0 and 1 directly, and this loop indexes the coin array by
			// the player array's length, so both arrays need the same count of at least two.
			for (var i = 0; i < playerObjectPos.Length; i++)
			{
				playerObjectPos[i] = playerObjects[i].transform.position;
				playerCoinObjectPos[i] = playerCoinObjects[i].transform.position;
			}

			// Start points sit 5 units from the rest points, matching the 5-unit offset
			// MovePlayerObjects applies, so a motion curve ending at 1 lands each panel exactly at
			// rest.
			playerObjectStartPos[0] = playerObjectPos[0] + Vector3.up * 5f;
			playerObjectStartPos[1] = playerObjectPos[1] - Vector3.up * 5f;
			playerCoinObjectStartPos[0] = playerCoinObjectPos[0] - Vector3.right * 5f;
			playerCoinObjectStartPos[1] = playerCoinObjectPos[1] + Vector3.right * 5f;
		}
		
		public void ShowView()
		{
			ResetPanelData();

			StartCoroutine(MovePlayerObjects(motionAnimationTime));
		}

		public void StartCoinAnimation()
		{
			StartCoroutine(MovePlayerCoinObejct(0.5f));
			StartCoroutine(ObjectScale(0.5f, vsText.gameObject, false));
		}

		private void ResetPanelData()
		{
			for (var i = 0; i < playerObjectPos.Length; i++)
			{
				playerObjects[i].transform.position = playerObjectStartPos[i];
				playerCoinObjects[i].transform.position = playerCoinObjectStartPos[i];
			}

			vsText.transform.localScale = Vector3.one;
			coinImageAndText.transform.localScale = Vector3.zero;
		}

		private IEnumerator MovePlayerObjects(float time)
		{
			float i = 0;
			float rate = 1f / time;

			while (i < 1)
			{
				// On the last frame i can pass 1, so the curve's value past its end decides the
				// final position.
				i += Time.unscaledDeltaTime * rate;

				playerObjects[0].transform.position =
					playerObjectStartPos[0] - Vector3.up * motionCurve.Evaluate(i) * 5f;
				playerObjects[1].transform.position =
					playerObjectStartPos[1] + Vector3.up * motionCurve.Evaluate(i) * 5f;
				yield return null;
			}
		}

		private IEnumerator MovePlayerCoinObejct(float time)
		{
			float i = 0;
			float rate = 1f / time;

			while (i < 1)
			{
				// Lerp clamps i, so an overshoot on the last frame still ends exactly at the rest
				// point.
				i += Time.unscaledDeltaTime * rate;
				playerCoinObjects[0].transform.position =
					Vector3.Lerp(playerCoinObjectStartPos[0], playerCoinObjectPos[0], i);
				playerCoinObjects[1].transform.position =
					Vector3.Lerp(playerCoinObjectStartPos[1], playerCoinObjectPos[1], i);
				yield return null;
			}

			StartCoroutine(CoinCounterAnimation(1f));
		}

		private IEnumerator ObjectScale(float time, GameObject obj, bool isIncreasing)
		{
			float i = 0;
			float rate = 1f / time;

			var targetScale = Vector3.one;
			while (i < 1)
			{
				i += Time.unscaledDeltaTime * rate;
				if (isIncreasing)
				{
					targetScale = Vector3.one * scaleCurve.Evaluate(i);
				}
				else
				{
					// Reading the curve from 1 back to 0 plays the grow curve in reverse.
					targetScale = Vector3.one * scaleCurve.Evaluate(1f - i);
				}

				obj.transform.localScale = targetScale;
				yield return null;
			}

			// The shrink of the versus text chains into growing the prize display over 0.5
			// seconds.
			if (!isIncreasing)
			{
				StartCoroutine(ObjectScale(0.5f, coinImageAndText, true));
			}
		}

		private IEnumerator CoinCounterAnimation(float time)
		{
			yield return new WaitForSecondsRealtime(0.5f);
			float i = 0;
			float rate = 1f / time;

			coinEffects[0].Play();
			coinEffects[1].Play();
			yield return new WaitForSecondsRealtime(0.5f);
			int prizeCounter = 0;
			int feeCounter = 0;
			while (i < 1)
			{
				i += Time.unscaledDeltaTime * rate;
				prizeCounter = Mathf.RoundToInt(Mathf.Lerp(0f, 20f, i));
				// The int cast truncates before rounding, so at i = 0.15 the lerp gives 8.5 and
				// the shown fee is 8.
				feeCounter = Mathf.RoundToInt((int) Mathf.Lerp(10f, 0f, i));
				// The "##,###" format prints nothing for zero.
				matchPrizeCoin.text = prizeCounter.ToString("##,###");
				entryFeeCoin[0].text = feeCounter.ToString("##,###");
				entryFeeCoin[1].text = feeCounter.ToString("##,###");
				yield return null;
			}

			// This is set explicitly because the format above would leave a zero fee blank.
			entryFeeCoin[0].text = string.Empty + 0;
			entryFeeCoin[1].text = string.Empty + 0;
		}
	}
}
