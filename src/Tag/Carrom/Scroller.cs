/*
 * Drives a horizontal room picker in which one panel sits at the centre at full scale and the
 * others are shrunk to minScale, spaced panelGap apart under scrollParent. On enable it picks the
 * last room the player can enter, lays the panels out around it and wires the arrow buttons. While
 * no move is running, Update reads the pointer: holding it scales the current panel and the
 * neighbour in the drag direction, and a release beyond minDistance calls MoveLeft or MoveRight,
 * as the arrows also do. A move updates currentRoomCounter first, then a coroutine slides
 * scrollParent by one gap along motionCurve and eases every panel's scale. When the slide ends,
 * the panels are passed through tempParent so scrollParent can snap back to its recorded position
 * while the panels stay where they are.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    public class Scroller : MonoBehaviour
    {
        public RoomItemView[] panels;
        public ScrollRect scrollRect;
        public int defaultRoomOpenIndex;
        public float minDistance;
        public float panelGap = 720f;
        public float animationTime = 0.4f;
        public Button buttonLeft;
        public Button buttonRight;
        public GameObject scrollParent;
        public GameObject tempParent;

        public AnimationCurve motionCurve;
        public AnimationCurve mainScaleCurve;
        public AnimationCurve scaleCurve;

        /// <summary>
        /// Index of the centred panel. The guards in MoveLeft, MoveRight and CheckForSwipe keep it
        /// within 0..panels.Length-1.
        /// </summary>
        private int currentRoomCounter;
        /// <summary>
        /// Screen x of the pointer at the last press, used both for drag scaling and for swipe
        /// length.
        /// </summary>
        private float startXPosition;
        /// <summary>
        /// True while MoveAnimation runs; it blocks swipe input and both Move methods.
        /// </summary>
        private bool isMoving;
        private Vector3 defaultRotation;
        /// <summary>
        /// Recorded in SetPanels. Each slide targets one gap away from it and then returns
        /// scrollParent to it.
        /// </summary>
        private Vector3 scrollParentDefaultPosition;
        /// <summary>
        /// Per-panel start and target scales for the running slide. They are allocated in
        /// SetPanels, so a move needs SetPanels to have run first.
        /// </summary>
        private Vector3[] panelObjectsScale;
        private Vector3[] panelObjectsTargetScale;
        private float minScale = 0.65f;

        private void OnEnable()
        {
            // A move cut short when the picker was disabled ends here: the parent goes back to its
            // place and swipes and arrows work again.
            if (isMoving)
            {
                isMoving = false;
                scrollRect.enabled = true;
                scrollParent.transform.localPosition = scrollParentDefaultPosition;
            }
            // Keeps the last index whose room the player can afford (coins strictly above
            // entryCoins) and whose level is reached, e.g. with 500 coins and entries 100, 500 and
            // 1000 it stops at 0. If none qualifies, the previous defaultRoomOpenIndex stays. It
            // reads rooms[i] for every panel, so rooms needs at least panels.Length entries.
            for (var i = 0; i < panels.Length; i++)
            {
                if (DataManager.Instance.playerData.coins > RoomManager.Instance.rooms[i].entryCoins && DataManager.Instance.playerData.xp.level >= RoomManager.Instance.rooms[i].unlockedAt)
                {
                    defaultRoomOpenIndex = i;
                }
            }
            currentRoomCounter = defaultRoomOpenIndex;
            SetPanels();
        }

        void Update()
        {
            if (!isMoving)
            {
                CheckForSwipe();
            }
        }

        void PanelGapSetup()
        {
            float tempPanelGap = 6.93303f;
            // Ties the gap to the aspect ratio: a 1080x1920 screen gives 6.93303 * 0.5625, about
            // 3.9.
            panelGap = tempPanelGap * Screen.width / Screen.height;
        }

        void DragScrollParent()
        {
            if (Input.GetMouseButton(0))
            {
                // A drag of one screen width gives 0.75, and half a width on 1080 px gives 0.875.
                // The clamp stops shrinking at minScale.
                var value = 1 - (Mathf.Abs(startXPosition - Input.mousePosition.x) / Screen.width) / 4;
                value = Mathf.Clamp(value, minScale, 1);
                // Dragging left grows the right neighbour, the panel MoveRight would bring in. Its
                // scale is scaleCurve evaluated at the current panel's shrink amount.
                if (startXPosition - Input.mousePosition.x > 0 && currentRoomCounter + 1 < panels.Length)
                {
                    panels[currentRoomCounter + 1].transform.localScale = Vector3.one * scaleCurve.Evaluate(1 - value);
                }
                else if (startXPosition - Input.mousePosition.x < 0 && currentRoomCounter - 1 >= 0)
                {
                    panels[currentRoomCounter - 1].transform.localScale = Vector3.one * scaleCurve.Evaluate(1 - value);
                }
                panels[currentRoomCounter].transform.localScale = Vector3.one * value;
            }
            else
            {
                // With no press held, these lines run every frame and ease the current panel to 1
                // and the neighbours to minScale. They use unscaled time, so the easing also works
                // while timeScale is 0.
                panels[currentRoomCounter].transform.localScale = Vector3.Lerp(panels[currentRoomCounter].transform.localScale, Vector3.one, Time.unscaledDeltaTime * 10);
                if (currentRoomCounter - 1 >= 0)
                {
                    panels[currentRoomCounter - 1].transform.localScale = Vector3.Lerp(panels[currentRoomCounter - 1].transform.localScale, Vector3.one * minScale, Time.unscaledDeltaTime * 10);
                }
                if (currentRoomCounter + 1 < panels.Length)
                {
                    panels[currentRoomCounter + 1].transform.localScale = Vector3.Lerp(panels[currentRoomCounter + 1].transform.localScale, Vector3.one * minScale, Time.unscaledDeltaTime * 10);
                }
            }
        }

        private void CheckForSwipe()
        {
            if (Input.GetMouseButtonDown(0))
            {
                startXPosition = Input.mousePosition.x;
            }
            DragScrollParent();
            if (Input.GetMouseButtonUp(0))
            {
                var currentXPosition = Input.mousePosition;

                // A release more than minDistance right of the press goes back one room, and one
                // more than minDistance left goes forward. Shorter drags only let the scales ease
                // back.
                if (currentXPosition.x - minDistance > startXPosition)
                {
                    if (currentRoomCounter > 0)
                    {
                        MoveLeft();
                    }
                }
                else if (Input.mousePosition.x + minDistance < startXPosition)
                {
                    if (currentRoomCounter < panels.Length - 1)
                    {
                        MoveRight();
                    }
                }
            }
        }

        void SetPanels()
        {
            for (var j = 0; j < panels.Length; j++)
            {
                // Positions are relative to the default room. With gap 720 and default 2, panel 0
                // sits at -1440 and panel 3 at +720. OnEnable makes currentRoomCounter equal to
                // this index.
                panels[j].transform.localPosition = Vector3.zero + panelGap * (j - defaultRoomOpenIndex) * Vector3.right;
                SetPanelScale(j);
            }
            scrollParentDefaultPosition = scrollParent.transform.localPosition;
            panelObjectsScale = new Vector3[panels.Length];
            panelObjectsTargetScale = new Vector3[panels.Length];
            // SetPanels runs on every enable, so each arrow's listener from the last one is removed
            // before it is added again.
            if (buttonRight)
            {
                buttonRight.onClick.RemoveAllListeners();
                buttonRight.onClick.AddListener(() =>
                {
                    SoundManager.Instance.PlayButtonSFX();
                    MoveRight();
                });
            }
            if (buttonLeft)
            {
                buttonLeft.onClick.RemoveAllListeners();
                buttonLeft.onClick.AddListener(() =>
                {
                    SoundManager.Instance.PlayButtonSFX();
                    MoveLeft();
                });
            }
            OnRoomChanged(currentRoomCounter);
        }

        void ChangePanelsPositions()
        {
            for (var i = 0; i < panels.Length; i++)
                panels[i].transform.position = panels[currentRoomCounter].transform.position + panelGap * (i - currentRoomCounter) * Vector3.right;
        }

        void SetPanelScale(int index)
        {
            // In SetPanels this index is also the current room, so only the centred panel gets
            // full scale.
            if (index == defaultRoomOpenIndex)
            {
                panels[index].transform.localScale = Vector3.one;
            }
            else
            {
                panels[index].transform.localScale = Vector3.one * minScale;
            }
        }

        /// <summary>
        /// SetParent keeps world positions by default, so moving the panels out, resetting
        /// scrollParent and moving them back leaves them visually in place.
        /// </summary>
        void SetParentPosition()
        {
            for (var i = 0; i < panels.Length; i++)
            {
                panels[i].transform.SetParent(tempParent.transform);
            }
            scrollParent.transform.localPosition = scrollParentDefaultPosition;
            for (var i = 0; i < panels.Length; i++)
            {
                panels[i].transform.SetParent(scrollParent.transform);
            }
            // Undoes the disabling done when MoveAnimation began.
            scrollRect.enabled = true;
        }

        void OnRoomChanged(int currentIndex)
        {
            // Each arrow is hidden at its end of the list.
            if (buttonLeft)
                buttonLeft.gameObject.SetActive(currentIndex > 0);
            if (buttonRight)
                buttonRight.gameObject.SetActive(currentIndex < panels.Length - 1);
        }

        /// <summary>
        /// moveDirection 1 slides the parent right to bring the previous room in, and -1 slides it
        /// left. The caller has already updated currentRoomCounter, so the new index gets the
        /// full-scale target.
        /// </summary>
        IEnumerator MoveAnimation(float time, int moveDirection)
        {
            for (int i = 0; i < panels.Length; i++)
            {
                panelObjectsScale[i] = panels[i].transform.localScale;
                if (i == currentRoomCounter)
                    panelObjectsTargetScale[i] = Vector3.one;
                else
                    panelObjectsTargetScale[i] = Vector3.one * minScale;
            }
            isMoving = true;
            scrollRect.enabled = false;
            Vector3 startPos = scrollParent.transform.localPosition;
            // Measured from the recorded default rather than from startPos.
            Vector3 targetPos = scrollParentDefaultPosition + Vector3.right * panelGap * moveDirection;
            float progress = 0;
            // Progress grows by 1/time per unscaled second, so the default 0.4 takes about 0.4
            // seconds. On the last frame progress may pass 1, and Vector3.Lerp clamps the scale
            // there.
            float rate = 1.0f / time;
            while (progress < 1)
            {
                progress += Time.unscaledDeltaTime * rate;
                scrollParent.transform.localPosition = Vector3.Lerp(startPos, targetPos, motionCurve.Evaluate(progress));
                for (int i = 0; i < panels.Length; i++)
                {
                    panels[i].transform.localScale = Vector3.Lerp(panelObjectsScale[i], panelObjectsTargetScale[i], progress);
                }
                yield return null;
            }
            isMoving = false;
            // This snaps scrollParent back to its default after the slide.
            SetParentPosition();
        }

        public void MoveLeft()
        {
            if (currentRoomCounter > 0 && !isMoving)
            {
                // The index changes before the coroutine starts, because MoveAnimation reads it to
                // choose the target scales.
                currentRoomCounter--;
                StartCoroutine(MoveAnimation(animationTime, 1));
                OnRoomChanged(currentRoomCounter);
            }
        }

        public void MoveRight()
        {
            if (currentRoomCounter < panels.Length - 1 && !isMoving)
            {
                currentRoomCounter++;
                StartCoroutine(MoveAnimation(animationTime, -1));
                OnRoomChanged(currentRoomCounter);
            }
        }
    }
}
