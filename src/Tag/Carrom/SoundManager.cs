/*
 * Applies the saved Music and Sound settings to AudioController's named categories and wraps
 * playback of individual named audio items. Music drives only the Music category, at full volume,
 * while the Sound setting drives the effect categories, each at its own fixed level. Toggles flip
 * the flag in DataManager and then reapply the matching categories, because volumes change only
 * when these setters run. Striker and coin hits below volume 0.1 are dropped, and played ones are
 * also recorded in soundData. Popup sounds are panned across the stereo field by a coroutine.
 */
using System.Collections;
using UnityEngine;

namespace Tag.Carrom
{
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance;

        /// <summary>
        /// Collects the volumes of striker and coin hits that were loud enough to play; quieter
        /// calls are not recorded.
        /// </summary>
        internal SoundData soundData = new SoundData();

        private void Awake()
        {
            // Category volumes are set at startup from DataManager, so DataManager.Instance must
            // already exist when this Awake runs.
            Instance = this;
            SetMusic();
            SetSFX();
            SetUI();
            SetEmoji();
            SetGamePlay();
        }

        public void ToggleMusic()
        {
            // Flipping the stored flag alone would not change what is heard; SetMusic pushes the
            // new value to the Music category.
            DataManager.Instance.Music = !DataManager.Instance.Music;
            SetMusic();
        }

        /// <summary>
        /// This toggle updates the SFX, UI, Emoji and GamePlay categories.
        /// </summary>
        public void ToggleSound()
        {
            DataManager.Instance.Sound = !DataManager.Instance.Sound;
            SetSFX();
            SetUI();
            SetEmoji();
            SetGamePlay();
        }

        public void SetMusic()
        {
            // Off gives volume 0, on gives full volume 1.
            AudioController.SetCategoryVolume("Music", DataManager.Instance.Music == false ? 0 : 1);
        }

        public void SetEmoji()
        {
            // With Sound on, emoji play at 0.6; of the other effect categories, UI uses 1 and SFX
            // and GamePlay use 0.5.
            AudioController.SetCategoryVolume("Emoji", DataManager.Instance.Sound == false ? 0 : 0.6f);
        }

        public void SetGamePlay()
        {
            AudioController.SetCategoryVolume("GamePlay", DataManager.Instance.Sound == false ? 0 : 0.5f);
        }

        public void SetUI()
        {
            AudioController.SetCategoryVolume("UI", DataManager.Instance.Sound == false ? 0 : 1f);
        }

        public void SetSFX()
        {
            AudioController.SetCategoryVolume("SFX", DataManager.Instance.Sound == false ? 0 : 0.5f);
        }

        public void ToggleVibrate()
        {
            // Only the stored flag changes; nothing in this class reads it.
            DataManager.Instance.Vibrate = !DataManager.Instance.Vibrate;
        }

        public void StopMusic()
        {
            AudioController.StopMusic();
        }

        public void PlayUIMusic()
        {
            AudioController.PlayMusic("UIMusic");
        }

        public void PlayGameplayMusic()
        {
            AudioController.PlayMusic("Gameplay");
        }
        public void PlayMusic()
        {
            AudioController.PlayMusic(string.Empty);
        }

        public void PlayButtonSFX()
        {
            AudioController.Play("Button");
        }

        public void PlayCoinPocketSoundForLevelMode()
        {
            AudioController.Play("CoinPocket");
        }

        public void PlayStrikerSFX(float volume)
        {
            // Hits under 0.1 are skipped entirely: 0.05 is neither recorded nor played, while 0.3
            // is recorded and played at 0.3. PlayCoinSFX uses the same threshold.
            if (volume >= 0.1f)
            {
                soundData.AddStrikerVolume(volume);
                AudioController.Play("Striker", volume);
            }
        }

        public void PlayCoinSFX(float volume)
        {
            if (volume >= 0.1f)
            {
                soundData.AddCoinVolume(volume);
                AudioController.Play("Coin", volume);
            }
        }

        public void PlayPocketSFX()
        {
            AudioController.Play("Pocket");
        }


        public void PlayWrongPocketSFX()
        {
            AudioController.Play("WrongPocket");
        }



        public void PlayWinSFX()
        {
            AudioController.Play("Win");
        }

        public void PlayLoseSFX()
        {
            AudioController.Play("Lose");
        }

        public void PlaySFX()
        {
            AudioController.Play(string.Empty);
        }

        public void PlayClockTrickingSFX()
        {
            // The IsPlaying check lets callers invoke this repeatedly without starting overlapping
            // copies of the ticking clip.
            if (AudioController.IsPlaying("ClockIsTricking") == false)
                AudioController.Play("ClockIsTricking");
        }

        public void StopClockTrickingSFX()
        {
            // Stop is issued only while the clip is playing, so calling this when it is silent
            // does nothing.
            if (AudioController.IsPlaying("ClockIsTricking") == true)
                AudioController.Stop("ClockIsTricking");
        }

        public void PlayClockTickingSFXWithoutLoop()
        {
            AudioController.Play("ClockIsTickingWLoop");
        }

        public void PlayCoinBetSFX()
        {
            AudioController.Play("CoinBet");
        }

        public void PlayCoverPocketSFX()
        {
            AudioController.Play("CoverPocket");
        }

        public void PlayCrowdApplauseSFX()
        {
            AudioController.Play("CrowdApplause");
        }

        public void PlayDisappointedCrowdSFX()
        {
            AudioController.Play("DisappointedCrowd");
        }

        public void PlayKingPocketSFX()
        {
            AudioController.Play("KingPocket");
        }

        public void PlayPlayerFoundSFX()
        {
            AudioController.Play("PlayerFound");
        }

        public void PlayPlayerTurnSFX()
        {
            AudioController.Play("PlayerTurn");
        }

        public void PlaySearchForPlayerSFX()
        {
            AudioController.Play("SearchForPlayer");
        }

        public void StopSearchForPlayerSFX()
        {
            AudioController.Stop("SearchForPlayer");
        }

        public void PlayUIClickSFX()
        {
            AudioController.Play("UIClick");
        }

        public void PlayUITransitionClickSFX()
        {
            AudioController.Play("UITransition");
        }


        public void PlayClaimCollectClickSFX()
        {
            AudioController.Play("ClaimCollect");
        }

        public void PlayUnlockItem()
        {
            AudioController.Play("UnlockItem");
        }

        public void PlayPopupIn()
        {
            // The value returned by Play is used for its AudioSource so the pan can be animated.
            // panStereo -1 is full left and 0 is centre, so the popup sound sweeps from left to
            // centre.
            AudioSource source = AudioController.Play("PopupIn").GetComponent<AudioSource>();
            StartCoroutine(AnimateSoundPan2D(0.5f, source, -1f, 0));
        }

        public void PlayPopupOut()
        {
            AudioSource source = AudioController.Play("PopupOut").GetComponent<AudioSource>();
            // Sweeps from centre to full right over the same 0.5 seconds.
            StartCoroutine(AnimateSoundPan2D(0.5f, source, 0, 1f));
        }

        public void PlayStrikerFoul()
        {
            AudioController.Play("Foul");
        }

        /// <summary>
        /// Changes the pan once per frame. At 60 frames per second with time 0.5, i gains about
        /// 0.033 each frame and reaches 1 after roughly 30 frames.
        /// </summary>
        private IEnumerator AnimateSoundPan2D(float time, AudioSource audioSource, float fromPan, float toPan)
        {
            float i = 0.0f;
            // rate is progress per second. For example, time 0.5 gives rate 2, so i runs from 0 to
            // 1 in about half a second. Mathf.Lerp clamps i, so the last frame lands exactly on
            // toPan.
            float rate = 1.0f / time;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                audioSource.panStereo = Mathf.Lerp(fromPan, toPan, i);
                yield return null;
            }
        }

        public void PlayEmojiSFX(int index)
        {
            // Indices 0 to 5 select an emoji clip; any other index plays nothing.
            switch (index)
            {
                case 0:
                    AudioController.Play("EmojiGoodLuck");
                    break;
                case 1:
                    AudioController.Play("EmojiAngry");
                    break;
                case 2:
                    AudioController.Play("EmojiLaugh");
                    break;
                case 3:
                    AudioController.Play("EmojiWow");
                    break;
                case 4:
                    AudioController.Play("EmojiCry");
                    break;
                case 5:
                    AudioController.Play("EmojiDisappointed");
                    break;
            }
        }
    }
}
