/*
 * Pages horizontally between striker-type contents. On Start every page is laid out to the right
 * of the content parent's start position, spaced by the distance between the two marker objects,
 * and page 0 is selected. Selecting a button slides the content parent so the chosen page takes
 * page 0's place. All pages are shown during the slide and only the chosen one afterwards.
 * isContentParentMoving blocks a new slide until the current one ends.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    public class StrikerPurchaseFx : MonoBehaviour
    {
        #region Variable
        public GameObject leftPoint, rightPoint;
        public GameObject contentParent;
        public GameObject[] objectButtonStrikerType;
        public GameObject[] objectContentStrikerType;
        public Image[] imageButtonsSelect;
        public AnimationCurve motionCurve;

        bool isContentParentMoving;
        Vector3 contentParentStartPos;
        float distnceBetweenContents;
        /// <summary>
        /// Updated only when a slide finishes, so it names the page currently resting in view.
        /// </summary>
        int currentIndex;
        #endregion

        #region Init
        void Start()
        {
            Init();
        }

        /// <summary>
        /// Page i is placed at start + spacing × i on x; for example, with markers 800 apart, page
        /// 2 sits 1600 to the right.
        /// </summary>
        void Init()
        {
            currentIndex = 0;
            isContentParentMoving = false;
            contentParentStartPos = contentParent.transform.localPosition;
            distnceBetweenContents = Mathf.Abs(Vector3.Distance(leftPoint.transform.localPosition, rightPoint.transform.localPosition));
            for (int i = 0; i < objectContentStrikerType.Length; i++)
            {
                objectContentStrikerType[i].transform.localPosition = contentParentStartPos + Vector3.right * distnceBetweenContents * i;
            }
            SetCurrentButtonSelectImage(currentIndex);
            ToggleObjectContentStrikerType(currentIndex);
        }

        /// <summary>
        /// index must be valid for both imageButtonsSelect and objectContentStrikerType, since the
        /// same index drives both.
        /// </summary>
        void SetCurrentButtonSelectImage(int index)
        {
            for (int i = 0; i < imageButtonsSelect.Length; i++)
            {
                imageButtonsSelect[i].gameObject.SetActive(false);
            }
            imageButtonsSelect[index].gameObject.SetActive(true);
        }
        /// <summary>
        /// With showAll set, every page is shown so neighbours are visible while sliding; otherwise
        /// only the page at index stays active.
        /// </summary>
        void ToggleObjectContentStrikerType(int index, bool showAll = false)
        {
            if (showAll)
            {
                for (int i = 0; i < objectContentStrikerType.Length; i++)
                {
                    if (!objectContentStrikerType[i].activeSelf)
                        objectContentStrikerType[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < objectContentStrikerType.Length; i++)
                {
                    if (objectContentStrikerType[i].activeSelf)
                        objectContentStrikerType[i].SetActive(false);
                }
                objectContentStrikerType[index].SetActive(true);
            }
        }

        #endregion

        #region Coroutines
        System.Collections.IEnumerator MoveObject(float time, GameObject image, Vector3 startPos, Vector3 targetPos)
        {
            float i = 0f;
            float rate = 1f / time;

            while (i < 1f)
            {
                i += Time.unscaledDeltaTime * rate;
                image.transform.localPosition = Vector3.LerpUnclamped(startPos, targetPos, i);
                yield return null;
            }

            image.transform.localPosition = targetPos;
        }

        /// <summary>
        /// The target is start − spacing × index; for index 2 with spacing 800 the parent moves to
        /// start.x − 1600. The final step can overshoot 1, so the position is snapped to the target
        /// before only the chosen page is kept active.
        /// </summary>
        System.Collections.IEnumerator MoveContentParent(float time, int index)
        {
            float i = 0f;
            float rate = 1f / time;
            ToggleObjectContentStrikerType(index, true);
            Vector3 startPos = contentParent.transform.localPosition;
            Vector3 targetPos = contentParentStartPos + Vector3.right * distnceBetweenContents * -index;

            while (i < 1f)
            {
                i += Time.unscaledDeltaTime * rate;
                contentParent.transform.localPosition = Vector3.LerpUnclamped(startPos, targetPos, motionCurve.Evaluate(i));
                yield return null;
            }

            contentParent.transform.localPosition = targetPos;
            currentIndex = index;
            ToggleObjectContentStrikerType(index);
            isContentParentMoving = false;
        }

        #endregion

        #region Event Listener
        /// <summary>
        /// Plays the click sound on every tap but ignores the current page and any tap during a
        /// slide; the button highlight switches immediately.
        /// </summary>
        public void OnStrikerTypeSelect(int index)
        {
            SoundManager.Instance.PlayButtonSFX();

            if (currentIndex != index && !isContentParentMoving)
            {
                isContentParentMoving = true;
                StartCoroutine(MoveContentParent(.5f, index));
                SetCurrentButtonSelectImage(index);
            }
        }
        #endregion
    }
}
