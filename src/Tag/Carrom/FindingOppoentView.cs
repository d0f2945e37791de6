/*
 * Plays a slot-machine style opponent search. A strip of avatar images scrolls endlessly while
 * searching. ShowOppoentPlayer slows the strip, glides it to a chosen slot, flashes, and returns
 * that slot's Image for the caller to fill. Update advances the scrollbar by scrollSpeed, which
 * ToggleScrollSpeed ramps up and down. SetScrollbarValue stops the scrolling and starts the coin
 * animation. All timing uses unscaled time, so the view keeps moving even when the time scale is
 * 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Tag.Carrom
{
    public class FindingOppoentView : BaseView
    {
        public TextMeshProUGUI myPlayerName;
        public Image imageMyPlayer;
        public Image[] opponentPlayerImage;
        public TextMeshProUGUI opponentPlayerName;
        public Image imageOpponentPlayer;
        public Image flashImage;
        public ScrollRect scrollRect;
        public Scrollbar scrollbar;
        public Button buttonBack;
        public FindingOpponentFx findingOpponentFx;
        
        private bool isScrolling;
        private bool canResetProfilePics;
        private float scrollSpeed;
        private float minScrollSpeed = 0f;
        private float maxScrollSpeed = 1f;
        
        private void Update()
        {
            if (isScrolling)
            {
                // When the value reaches 1 the strip restarts at 0, giving the endless spin.
                // Avatars are reset on each wrap until an opponent is shown.
                if (scrollbar.value == 1f)
                {
                    scrollbar.value = 0f;
                    if (canResetProfilePics)
                    {
                        ResetProfilePics();
                    }
                }
                // At scrollSpeed 1, a full pass takes about 1 s.
                scrollbar.value += Time.unscaledDeltaTime * scrollSpeed;
            }
        }

        private void OnEnable()
        {
            // Setup runs on every enable, so reactivating the object restarts the spin, the 3 s
            // speed ramp and the back-button delay.
            base.ShowView();
            Init();
            findingOpponentFx.ShowView();
            StartCoroutine(ToggleScrollSpeed(3f, minScrollSpeed, maxScrollSpeed));
            canResetProfilePics = true;
            StartCoroutine(DoWaitAndShowBackButton());
        }

        private void Init()
        {
            isScrolling = true;
            scrollRect.gameObject.SetActive(true);

            opponentPlayerName.gameObject.SetActive(false);
            opponentPlayerName.text = string.Empty;
            flashImage.color = new Color(flashImage.color.r, flashImage.color.g, flashImage.color.b, 0f);

            myPlayerName.text = DataManager.Instance.playerData.playerName;
            imageMyPlayer.sprite = DataManager.Instance.playerData.spritePicture;

            for (int i = 0; i < findingOpponentFx.entryFeeCoin.Length; i++)
            {
                // Entry fee labels are set to a fixed 10 and the prize label to 0.
                findingOpponentFx.entryFeeCoin[i].text = 10.ToString();
            }
            findingOpponentFx.matchPrizeCoin.text = "0";
        }

        /// <summary>
        /// StartCoroutine runs SetScrollbarValue up to its first yield immediately, and that part
        /// picks the slot through CalculateScrollbarValue. The Image returned here is therefore
        /// already the one the strip will stop on.
        /// </summary>
        public Image ShowOppoentPlayer(string playerName)
        {
            canResetProfilePics = false;
            opponentPlayerName.text = playerName;
            StartCoroutine(ToggleScrollSpeed(1f, maxScrollSpeed, minScrollSpeed));
            StartCoroutine(SetScrollbarValue(2f, maxScrollSpeed, minScrollSpeed));
            StartCoroutine(ImageFlash(0.7f));
            return imageOpponentPlayer;
        }

        private void SetOpponentDetails(int index)
        {
            int i = index;
            if (index < 0)
            {
                // Negative indexes count from the end with one extra step back: with six images,
                // -1 gives 4 and -2 gives 3.
                i = opponentPlayerImage.Length - 1 + index;
            }
            imageOpponentPlayer = opponentPlayerImage[i];
            opponentPlayerName.gameObject.SetActive(true);
        }

        /// <summary>
        /// Finds which fifth of the strip the value lies in and targets 0.4 past that fifth's upper
        /// edge. For example, 0.35 lies in the second fifth (&lt;= 0.4), picks slot -1 and returns
        /// 0.8. A value of 0.7 picks slot 1 and returns 1.2, which later wraps to 0.2.
        /// </summary>
        private float CalculateScrollbarValue(float startValue)
        {
            for (int i = 0; i < 5; i++)
            {
                if (startValue <= (i + 1) * 0.2f)
                {
                    SetOpponentDetails(i - 2);
                    return (i + 1) * 0.2f + 0.4f;
                }
            }
            return 1f;
        }

        private void ResetProfilePics()
        {
            List<int> randomNumber = new List<int>();
            // Only the inner slots are reset to the default avatar; the first and last images keep
            // their sprites.
            for (int i = 1; i < opponentPlayerImage.Length - 1; i++)
            {
                randomNumber = GenerateRandomNumber(randomNumber);
                opponentPlayerImage[i].sprite = DataManager.Instance.avatarDefaultSprite;
            }
            randomNumber.Clear();
        }

        private List<int> GenerateRandomNumber(List<int> list)
        {
            // The int overload excludes its upper bound, so this draws 1..4. A repeated value is
            // replaced by Range(1,1), which returns 1.
            int i = UnityEngine.Random.Range(1, 5);
            if (list.Contains(i))
            {
                i = UnityEngine.Random.Range(1, 1);
            }
            list.Add(i);
            return list;
        }

        private IEnumerator ToggleScrollSpeed(float time, float startSpeed, float targeSpeed)
        {
            float i = 0f;
            float rate = 1f / time;
            while (i < 1f)
            {
                i += Time.unscaledDeltaTime * rate;
                // Mathf.Lerp clamps t, so the speed ends exactly at the target even if the last
                // step overshoots.
                scrollSpeed = Mathf.Lerp(startSpeed, targeSpeed, i);
                yield return null;
            }
            yield break;
        }

        private IEnumerator SetScrollbarValue(float time, float startSpeed, float targeSpeed)
        {
            float i = 0f;
            float rate = 1f / time;
            float startValue = scrollbar.value;
            float targetValue = CalculateScrollbarValue(startValue);
            float tempValue = 0f;
            while (i < 1f)
            {
                i += Time.unscaledDeltaTime * rate;
                tempValue = Mathf.Lerp(startValue, targetValue, i);
                // Interpolating past 1 and then taking the remainder lets the glide wrap around.
                // For example, going from 0.7 to 1.2, the value passes 0.95 and continues from
                // 0.0.
                tempValue %= 1f;
                scrollbar.value = tempValue;
                yield return null;
            }
            scrollbar.value = targetValue % 1f;
            // Stops Update from moving the strip, and starts the coin counters only once the strip
            // is at rest.
            isScrolling = false;
            findingOpponentFx.StartCoinAnimation();
            yield break;
        }

        private IEnumerator ImageFlash(float time)
        {
            float i = 0f;
            float rate = 1f / time;
            Color color = flashImage.color;
            // Alpha jumps to 1 and then fades linearly to 0 over the given time.
            color.a = 1f;
            flashImage.color = color;
            while (i < 1f)
            {
                i += Time.unscaledDeltaTime * rate;
                color.a = Mathf.Lerp(1f, 0f, i);
                flashImage.color = color;
                yield return null;
            }
            color.a = 0f;
            flashImage.color = color;
            yield break;
        }
        
        private IEnumerator DoWaitAndShowBackButton()
        {
            buttonBack.interactable = false;
            // Back stays disabled for the first 5 s, counted in unscaled time like the rest of the
            // view.
            yield return new WaitForSecondsRealtime(5);
            buttonBack.interactable = true;
        }

        public void OnBack()
        {
            HideView();
            // Hides the view first, then tells the network layer that the search was abandoned.
            NetworkManager.Instance.network.OnBackWhileFinding();
        }
    }
}
