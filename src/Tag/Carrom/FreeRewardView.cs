/*
 * Runs a free reward panel with two cycles. Slot 0 pays coins once every two hours, timed from the
 * FreeRewardTime stamp. Slots 1 to 3 pay coins or notes after a rewarded video; they unlock in
 * order, tracked by the PlayerPrefs value CollectedReward, and reset 24 hours after LastLoginTime,
 * which ResetTime checks each time the view opens. A button press stores the slot in
 * clickedButtonIndex, and CheckRewardData picks the currency and either pays at once or starts an
 * ad, after which onVideoComplated pays and advances the sequence. Times are saved as
 * DateTime.Now.ToString() text and read back with DateTime.Parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Tag.Carrom
{
    public class FreeRewardView : BaseView
    {

        public Text[] textReawrds;
        public Button[] buttonAvailableRewards;
        public Button[] buttonNotAvailableRewards;
        public GameObject[] objectCollected;
        public Text textResetTime;
        public Text textFreeRewardTimeTime;
        public int[] rewards;
        /// <summary>
        /// Next video slot the player may collect; every slot below it is collected. PlayerPrefs
        /// defaults it to 1, so a new player starts at slot 1, and it reaches 4 after slot 3.
        /// </summary>
        public int CollectedReward
        {
            get
            {
                return PlayerPrefs.GetInt("CollectedReward", 1);
            }
            set
            {
                PlayerPrefs.SetInt("CollectedReward", value);
            }
        }

        private int clickedButtonIndex;
        /// <summary>
        /// Used by the countdown, by both availability checks, by the button state and by the claim
        /// log.
        /// </summary>
        private int freeCoinInterval = 2;//Hour
        /// <summary>
        /// Hours after LastLoginTime before the video slots go back to slot 1.
        /// </summary>
        private int freeRewardResetTime = 24;//Hour
        private int applicableRewards;
        private CurrencyType appicableRewardType;
        /// <summary>
        /// How long WaitAndLoadAd waits for a video to load before giving up.
        /// </summary>
        private float adFindingTime = 5f;//Second

        private void Update()
        {
            // Redrawn every frame so the countdown ticks; once the 2 hours have passed the coin is
            // claimable and the buttons show it.
            if (DataManager.Instance.FreeRewardTime.Equals(string.Empty) == false)
            {
                DateTime currentCaptureDatedTime = DateTime.Parse(DataManager.Instance.FreeRewardTime);
                // Time left until the next free coin. Example: claimed at 12:00, at 13:15 the span
                // is 45 minutes and the text reads "45min 0sec". From 14:00 on the ticks are zero
                // or less and the buttons switch to claimable.
                TimeSpan span = currentCaptureDatedTime.AddHours(freeCoinInterval) - DateTime.Now;

                if (span.Ticks <= 0)
                {
                    SetFreeRewardTime();
                }
                else if (span.Hours > 0)
                {
                    textFreeRewardTimeTime.text = span.Hours + "h " + span.Minutes + "min ";
                }
                else
                {
                    textFreeRewardTimeTime.text = span.Minutes + "min " + span.Seconds + "sec";
                }
            }
        }

        public override void ShowView()
        {
            // Init refreshes all state before the base view is shown, so the panel never opens
            // with stale buttons.
            Init();
            base.ShowView();
        }

        /// <summary>
        /// Returns true if anything on the panel can be collected now: no stamp yet, a video slot
        /// still open (CollectedReward below 4), 24 hours since LastLoginTime, or two hours since
        /// the last free coin.
        /// </summary>
        public bool IsRewardAvailable()
        {
            string freeRewardTime = DataManager.Instance.FreeRewardTime;
            string lastLoginTime = DataManager.Instance.LastLoginTime;
            if (freeRewardTime.Equals(string.Empty) || lastLoginTime.Equals(string.Empty) || CollectedReward < 4)
            {
                return true;
            }
            TimeSpan resetNextDayTime = DateTime.Now - DateTime.Parse(lastLoginTime);

            if (resetNextDayTime.TotalHours >= freeRewardResetTime)
            {
                return true;
            }

            TimeSpan span = DateTime.Now - DateTime.Parse(freeRewardTime);

            if (span.TotalHours >= freeCoinInterval)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Checks only the two-hour free coin cycle. An empty stamp means the coin was never
        /// claimed, so it counts as available.
        /// </summary>
        public bool IsRewardAvailableForFreeCoin()
        {
            string freeRewardTime = DataManager.Instance.FreeRewardTime;
            if (freeRewardTime.Equals(string.Empty))
            {
                return true;
            }

            TimeSpan span = DateTime.Now - DateTime.Parse(freeRewardTime);

            if (span.TotalHours >= freeCoinInterval)
            {
                return true;
            }
            return false;
        }
        private void Init()
        {
            // ResetTime runs first because it may set CollectedReward back to 1, and
            // SetRewardButtons then reads that value.
            ResetTime();
            SetFreeRewardTime();
            SetRewardText();
            SetRewardButtons();
        }

        private void ResetTime()
        {
            // The first opening starts the 24-hour cycle now.
            if (DataManager.Instance.LastLoginTime.Equals(string.Empty))
            {
                DataManager.Instance.LastLoginTime = DateTime.Now.ToString();
            }


            DateTime lastLoginTime = DateTime.Parse(DataManager.Instance.LastLoginTime);
            TimeSpan resetNextDayTime = DateTime.Now - lastLoginTime;
            // Whole hours, truncated: 23.9 hours counts as 23, so no reset happens yet.
            int hoursPassed = (int)resetNextDayTime.TotalHours;

            if (hoursPassed >= freeRewardResetTime)
            {
                DataManager.Instance.LastLoginTime = DateTime.Now.ToString();
                CollectedReward = 1;
                lastLoginTime = DateTime.Now;
            }

            // Duration gives the absolute gap to the reset moment. A cycle begun at 09:00, seen at
            // 15:30, reads 17h 30min; right after a reset it reads 24h 0min.
            TimeSpan resetTimeLeft = (DateTime.Now - lastLoginTime.AddHours(freeRewardResetTime)).Duration();
            textResetTime.text = "Reset In " + resetTimeLeft.Hours + "h " + resetTimeLeft.Minutes + "min ";

        }

        private void SetFreeRewardTime()
        {
            // With no stamp, the slot 0 buttons stay as laid out in the scene.
            if (DataManager.Instance.FreeRewardTime.Equals(string.Empty) == true)
            {
                return;
            }

            DateTime currentCaptureDatedTime = DateTime.Parse(DataManager.Instance.FreeRewardTime);
            // Truncated hours, so at 1.9 hours the button stays locked and two full hours unlock
            // it.
            int hoursPassed = (int)(DateTime.Now - currentCaptureDatedTime).TotalHours;
            if (hoursPassed >= freeCoinInterval)
            {
                buttonAvailableRewards[0].gameObject.SetActive(true);
                buttonNotAvailableRewards[0].gameObject.SetActive(false);
            }
            else
            {
                buttonAvailableRewards[0].gameObject.SetActive(false);
                buttonNotAvailableRewards[0].gameObject.SetActive(true);
            }
        }

        private void SetRewardText()
        {
            // rewards is indexed in step with textReawrds, so it needs at least as many entries.
            // GiveApplicableRewards reads payment amounts from the same array by slot index.
            for (int i = 0; i < textReawrds.Length; i++)
            {
                textReawrds[i].text = "x " + rewards[i];
            }
        }

        private void SetRewardButtons()
        {
            // Starts at 1 because slot 0 is driven by the timer in SetFreeRewardTime. Example with
            // CollectedReward 2: slot 1 shows collected, slot 2 claimable and slot 3 locked.
            for (int i = 1; i < buttonNotAvailableRewards.Length; i++)
            {
                if (CollectedReward > i)
                {
                    buttonNotAvailableRewards[i].gameObject.SetActive(false);
                    objectCollected[i].SetActive(true);
                    buttonAvailableRewards[i].gameObject.SetActive(false);
                }
                else if (CollectedReward == i)
                {
                    buttonNotAvailableRewards[i].gameObject.SetActive(false);
                    objectCollected[i].SetActive(false);
                    buttonAvailableRewards[i].gameObject.SetActive(true);
                }
                else
                {
                    buttonNotAvailableRewards[i].gameObject.SetActive(true);
                    objectCollected[i].SetActive(false);
                    buttonAvailableRewards[i].gameObject.SetActive(false);
                }
            }
        }

        private void CheckRewardData(int index)
        {
            switch (index)
            {
                // Slot 0 pays at once, then stamps now as the new claim time, so the countdown
                // restarts and the button locks. It never changes CollectedReward.
                case 0:
                    appicableRewardType = CurrencyType.COIN;
                    GiveApplicableRewards();
                    DataManager.Instance.FreeRewardTime = DateTime.Now.ToString();
                    SetFreeRewardTime();
                    LogEventForFreeRewardClaim();
                    NotificationManager.Instance.SetFreeRewardNotification(7200);
                    break;
                // Video slots only choose the currency here; payment waits for onVideoComplated.
                case 1:
                    Debug.LogError("Rewarded " + applicableRewards);
                    appicableRewardType = CurrencyType.COIN;
                    ShowVideoAd(true);
                    break;
                case 2:
                    appicableRewardType = CurrencyType.COIN;
                    ShowVideoAd(true);
                    break;
                case 3:
                    appicableRewardType = CurrencyType.NOTES;
                    ShowVideoAd(true);
                    break;
                default:
                    break;
            }
        }

        private void GiveApplicableRewards()
        {
            if (appicableRewardType == CurrencyType.COIN)
            {
                PopUp.Instance.rewardPopUpView.ShowCoinView(rewards[clickedButtonIndex]);
            }
            else if (appicableRewardType == CurrencyType.NOTES)
            {
                PopUp.Instance.rewardPopUpView.ShowNoteView(rewards[clickedButtonIndex]);

            }
        }

        /// <summary>
        /// isFirstTimeCheck allows one wait for an ad to load. If no video is ready, WaitAndLoadAd
        /// polls and then calls back with false, so a second miss shows the ads warning instead of
        /// waiting again.
        /// </summary>
        private void ShowVideoAd(bool isFirstTimeCheck)
        {
            Debug.LogError("Show Video = " + isFirstTimeCheck);
            if (NORRERIA.instance.IsOnline())
            {
                if (NORRERIA.instance.IsVideoAvailable())
                {
                    NORRERIA.instance.ShowVideo("free_reward", onVideoComplated);
                    Debug.Log("free_reward");
                    Debug.Log("Video Show " + SydaTec.NORRERIAAdmob.AdMobMediation.isVideoAdAvailable());

                    ADManager.Instance.LogEvent("free_reward", "yes", AdType.VIDEO, "pull");
                }
                else if (isFirstTimeCheck)
                {
                    StartCoroutine(WaitAndLoadAd());
                    Debug.LogError("If isFirstTime : " + isFirstTimeCheck);
                }
                else
                {
                    CommonUIManager.Instance.adsWarningObject.ShowView("free_reward");
                }
            }
            else
            {
                // SET NO INTERNET
                PopUp.Instance.messageView.ShowView("No Internet Connection!");
            }
        }

        private void LogEventForFreeRewardClaim()
        {
            // This runs right after CheckRewardData sets the stamp to now, so the logged gap to
            // the next claim is about 120 minutes.
            DateTime currentCaptureDatedTime = DateTime.Parse(DataManager.Instance.FreeRewardTime);
            TimeSpan spanTiming = (DateTime.Now - currentCaptureDatedTime.AddHours(freeCoinInterval)).Duration();
            string timing = spanTiming.TotalMinutes.ToString();
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("remaining_time", timing);
            NORRERIA.instance.LogEvent("free_reward_cycle", "reward_0", param);
        }

        #region Coroutine
        IEnumerator WaitAndLoadAd()
        {
            UIManager.Instance.processView.ShowView("Finding Ad");
            float progress = 0;
            // Progress grows by deltaTime divided by adFindingTime, so it reaches 1 after about 5
            // seconds of frames. The loop also ends early once a video becomes available.
            float increment = 1f / (adFindingTime);
            while (progress < 1 && NORRERIA.instance.IsVideoAvailable() == false)
            {
                progress += Time.deltaTime * increment;
                yield return null;
            }
            UIManager.Instance.processView.HideView();
            // The retry passes false, so this coroutine is not started a second time.
            ShowVideoAd(false);
        }

        #endregion

        #region Video Complete
        private void onVideoComplated(bool isComplated)
        {
            Debug.LogError("Bool On videoCompleted = " + isComplated);
            if (isComplated)
            {
                // Unlocks the next slot: finishing slot 2 sets CollectedReward to 3. An unfinished
                // video pays nothing and leaves the slot claimable.
                CollectedReward = clickedButtonIndex + 1;
                GiveApplicableRewards();
                SetRewardButtons();

                Debug.Log("Is Rewarding " + CollectedReward);
                // remaining_time is the gap, in minutes, between now and the 24-hour reset of the
                // video cycle.
                TimeSpan spanTiming = (DateTime.Now - DateTime.Parse(DataManager.Instance.LastLoginTime).AddHours(freeRewardResetTime)).Duration();
                string timing = spanTiming.TotalMinutes.ToString();
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("remaining_time", timing);
                NORRERIA.instance.LogEvent("free_reward_ad_cycle", "reward_" + clickedButtonIndex, param);


                ClaimLoyaltyForVideo();
            }
        }

        private void ClaimLoyaltyForVideo()
        {
            // Only players whose PlayerLoyaltyRegistration flag is 1 report the video to the
            // loyalty module.
            if (PlayerPrefs.GetInt("PlayerLoyaltyRegistration", 0) == 1)
            {
                SydaTec.ElvivexGameEventClaimObserver observer = new SydaTec.ElvivexGameEventClaimObserver();
                SydaTec.NORRERIAAdmob.LoyaltyModule.claimGameEvent("PLAY_VIDEO", observer);
            }
        }

        #endregion


        #region ButtonMethods
        public void OnClose()
        {
            SoundManager.Instance.PlayButtonSFX();
            HideView();
        }

        public void OnCollectReward(int index)
        {
            SoundManager.Instance.PlayButtonSFX();
            // Stored before CheckRewardData because the payment reads it, including later from the
            // video callback.
            clickedButtonIndex = index;
            CheckRewardData(index);
        }

        public void OnClaimedReward()
        {
            SoundManager.Instance.PlayButtonSFX();
        }
        #endregion
    }
}
