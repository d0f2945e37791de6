/*
 * Animates the offline game-mode screen, where tapping 1v1 or 2v2 slides two side panels and swaps
 * the visible player groups. ShowView initialises once, capturing the panels' on-screen positions
 * and a hidden position 5 units further out on each side, then parks the panels hidden with 1v1
 * highlighted. A mode tap starts a curve-driven slide that writes the chosen mode to GameManager
 * partway through. canSwitchMode and the selected flags ignore taps during a slide or on the
 * current mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    public class OfflineModeViewFx : MonoBehaviour
    {
        #region Public Variable
        public GameObject[] players1v1, players2v2;
        public Button button1v1, button2v2, buttonPlay;
        public GameObject panelLeft, panelRight;
        public AnimationCurve motionCurve;
        #endregion

        #region Private Variable
        /// <summary>
        /// canSwitchMode gates the mode buttons: it is false while a slide runs and true once it
        /// ends, so taps during a slide are ignored.
        /// </summary>
        private bool isInit, canSwitchMode, is1v1Selected, is2v2Selected, isPanelHide;
        /// <summary>
        /// StartPos fields are the panels' positions captured on the first ShowView; the other two
        /// are 5 units outward (left panel further left, right panel further right).
        /// </summary>
        private Vector3 panelLeftStartPos, panelRightStartPos, panelLeftPos, panelRightPos;
        #endregion

        #region Init
        public void ShowView()
        {
            Init();
            ResetPanelData();
            canSwitchMode = true;
        }

        /// <summary>
        /// The isInit guard keeps the first captured positions; capturing again after
        /// ResetPanelData would record the already-hidden positions as the start.
        /// </summary>
        private void Init()
        {
            if (isInit)
                return;
            isInit = true;
            isPanelHide = true;
            panelLeftStartPos = panelLeft.transform.position;
            panelRightStartPos = panelRight.transform.position;
            panelLeftPos = panelLeftStartPos - Vector3.right * 5f;
            panelRightPos = panelRightStartPos + Vector3.right * 5f;
        }

        /// <summary>
        /// Only highlights the 1v1 button; it neither writes GameManager.gameType nor toggles
        /// player groups.
        /// </summary>
        private void ResetPanelData()
        {
            isPanelHide = true;
            SetGameModeData(GameType.OneVsOne);
            panelLeft.transform.position = panelLeftPos;
            panelRight.transform.position = panelRightPos;
        }
        #endregion

        #region Offline mode Panel Function
        /// <summary>
        /// Scales the chosen button to 1.1 and the other to 0.9, and sets the flags the tap
        /// handlers check to ignore the current mode.
        /// </summary>
        private void SetGameModeData(GameType gameType)
        {
            if (gameType == GameType.OneVsOne)
            {
                button1v1.transform.localScale = Vector3.one * 1.1f;
                button2v2.transform.localScale = Vector3.one * .9f;
                is1v1Selected = true;
                is2v2Selected = false;
            }
            else
            {
                button1v1.transform.localScale = Vector3.one * .9f;
                button2v2.transform.localScale = Vector3.one * 1.1f;
                is1v1Selected = false;
                is2v2Selected = true;
            }
        }

        /// <summary>
        /// Both groups are hidden first so exactly one group is shown for OneVsOne or TwoVsTwo.
        /// </summary>
        private void SetModeSelection(GameType gameType)
        {
            GameManager.Instance.gameType = gameType;
            SetActive(players1v1, false);
            SetActive(players2v2, false);
            if (gameType == GameType.OneVsOne)
                SetActive(players1v1, true);
            else if (gameType == GameType.TwoVsTwo)
                SetActive(players2v2, true);
        }

        /// <summary>
        /// The loop starts at index 1, so element 0 of each array is never toggled by this method.
        /// </summary>
        private void SetActive(GameObject[] objs, bool isActive)
        {
            for (int i = 1; i < objs.Length; i++)
            {
                objs[i].SetActive(isActive);
            }
        }

        /// <summary>
        /// Progress runs 0 to 1 at rate 1/time on unscaled time, moving panels between shown and
        /// hidden positions by the curve value. If the panels start hidden, progress starts at 0.5
        /// and the mode applies at once. Otherwise it applies in the 0.5–0.55 window; with time 1
        /// at 60 fps each step is about 0.017, so it runs on roughly three frames.
        /// </summary>
        private System.Collections.IEnumerator TranslateGameObject(float time, GameType gameModeType)
        {
            canSwitchMode = false;
            buttonPlay.interactable = false;
            float i = 0f;
            float rate = 1f / time;

            if (isPanelHide)
            {
                i = 0.5f;
                isPanelHide = false;
                SetModeSelection(gameModeType);
            }

            while (i < 1f)
            {
                i += Time.unscaledDeltaTime * rate;
                if (i > 0.5f && i < 0.55f)
                {
                    SetModeSelection(gameModeType);
                }
                panelLeft.transform.position = Vector3.LerpUnclamped(panelLeftStartPos, panelLeftPos, motionCurve.Evaluate(i));
                panelRight.transform.position = Vector3.LerpUnclamped(panelRightStartPos, panelRightPos, motionCurve.Evaluate(i));
                buttonPlay.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, motionCurve.Evaluate(i));
                yield return null;
            }
            canSwitchMode = true;
            isPanelHide = false;
            buttonPlay.interactable = true;
        }

        /// <summary>
        /// The highlight changes immediately while the player groups only switch midway through the
        /// slide.
        /// </summary>
        public void OnOfflinePlay1V1()
        {
            SoundManager.Instance.PlayButtonSFX();

            if (canSwitchMode && !is1v1Selected)
            {
                StartCoroutine(TranslateGameObject(1f, GameType.OneVsOne));
                SetGameModeData(GameType.OneVsOne);
            }
        }

        public void OnOfflinePlay2V2()
        {
            SoundManager.Instance.PlayButtonSFX();
            if (canSwitchMode && !is2v2Selected)
            {
                StartCoroutine(TranslateGameObject(1f, GameType.TwoVsTwo));
                SetGameModeData(GameType.TwoVsTwo);
            }
        }

        /// <summary>
        /// Press feedback: shrinks to 0.95 on press and restores to full size on release.
        /// </summary>
        public void IncreaseObjectScale(GameObject obj)
        {
            obj.transform.localScale = Vector3.one;
        }

        public void DecreaseObjectScale(GameObject obj)
        {
            obj.transform.localScale = Vector3.one * .95f;
        }
        #endregion
    }
}
