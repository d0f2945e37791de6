/*
 * Runs a matchmaking screen that ends in an offline AI game. Once the connection check passes, it
 * waits a random time, invents an opponent name and avatar, plays the found animation and starts a
 * 1v1 AI match. A cancel press inside the first 2 s closes the view after 1 s. Every press also
 * rolls a number that DoWaitAndActivateFound reads at the 2 s mark to choose between revealing the
 * match and cancelling.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Tag.Carrom
{
    public class FakeFindingOpponentView : BaseView
    {
        public Animator _animator;
        public GameObject goFinding;
        public GameObject goFound;
        public GameObject panelNoInternet;
        public Button goCancel;
        public Vector2 waitMinMax;

        [Header("Player Info")]
        public TextMeshProUGUI textMyName;
        public Image imageMy;
        public TextMeshProUGUI textOppName;
        public Image imageOpp;

        [Header("Cancel")]
        public Color normalColor;
        public Color greyColor;

        /// <summary>
        /// -1 means the match goes ahead; a value from 0 to 49, set by OnCancle, means cancel.
        /// </summary>
        private int randomNumberForMatchMaking;
        private bool isMatchFined;
        private bool canCancel;

        public override void ShowView()
        {
            base.ShowView();
            Init();
        }

        private void Init()
        {
            canCancel = true;
            ToggleCancelButton();
            randomNumberForMatchMaking = -1;
            // Cancel is offered only to players who have played at least one online game.
            goCancel.gameObject.SetActive(DataManager.Instance.playerData.userData.statistics.onlineGamesStatistics.GetTotalGamesPlayed() != 0);
            goFinding.SetActive(true);
            goFound.SetActive(false);
            panelNoInternet.SetActive(false);
            isMatchFined = false;
            // Nothing further starts until this callback returns. Without internet, the
            // no-internet panel is shown and the search does not proceed.
            ConnectionChecker.Instance.CheckConnection(OnInternetChecked);
        }

        private void OnInternetChecked(bool isConnected)
        {
            if (isConnected)
                StartCoroutine(DoWaitAndActivateFound());
            else
                panelNoInternet.SetActive(true);
        }

        private void ToggleCancelButton(bool isDisabled = false)
        {
            if (isDisabled)
            {
                goCancel.image.color = greyColor;
                goCancel.interactable = false;
            }
            else
            {
                goCancel.image.color = normalColor;
                goCancel.interactable = true;
            }
        }

        private int GanerateRandomNumber()
        {
            // Range(0,100) yields 0..99, so 50..99 map to -1 and 0..49 are returned, an even
            // split. For example, 73 gives -1 and 12 gives 12.
            int randomNumber = UnityEngine.Random.Range(0,100);
            if (randomNumber > 49)
                return -1;
            
            return randomNumber;
        }

        private IEnumerator DoWaitAndActivateFound()
        {
            float cancelWait = 2f;
            yield return new WaitForSecondsRealtime(cancelWait);
            // From here on a cancel press no longer closes the view directly, and the rolled
            // number is checked once, just below.
            canCancel = false;
            if (randomNumberForMatchMaking == -1)
            {
                // The 2 s already waited is taken off both bounds, so the reveal lands between
                // waitMinMax.x and waitMinMax.y seconds after the search began. For example, (5,
                // 8) waits a further 3 to 6 s.
                float wait = UnityEngine.Random.Range(waitMinMax.x - cancelWait, waitMinMax.y - cancelWait);
                yield return new WaitForSecondsRealtime(wait);
                SetPlayerInfo();
                goFound.SetActive(true);
                _animator.SetTrigger("fadeout");
                yield return new WaitForSecondsRealtime(0.3f);
                goFinding.SetActive(false);
                // Gives the found animation 0.3 + 3.8 s before the AI game starts.
                yield return new WaitForSecondsRealtime(3.8f);
                isMatchFined = true;
                GameManager.Instance.gameType = GameType.OneVsOne;
                GameManager.Instance.StartOfflineAIGame();
            }
            else if (randomNumberForMatchMaking < 50)
            {
                StartCoroutine(WaitAndCancel());
            }
        }

        private IEnumerator WaitAndCancel()
        {
            yield return new WaitForSeconds(1);
            // Stops the pending reveal so that a cancelled search cannot still start the AI game.
            StopAllCoroutines();
            SoundManager.Instance.PlayButtonSFX();
            HideView();
            UIManager.Instance.topBarView.ShowView();
        }

        private void SetPlayerInfo()
        {
            textMyName.text = DataManager.Instance.playerData.playerName;
            imageMy.sprite = DataManager.Instance.playerData.spritePicture;

            // Gender is drawn first so that the name and avatar match. Both are stored in
            // PlayerManager's profile 1 and displayed from there.
            Gender gender = DataManager.Instance.GetRandomGender();
            PlayerManager.Instance.playerProfiles[1].playerName = DataManager.Instance.GetRandomName(gender);
            PlayerManager.Instance.playerProfiles[1].sprite = DataManager.Instance.GetRandomAvatar(gender);

            textOppName.text = PlayerManager.Instance.playerProfiles[1].playerName;
            imageOpp.sprite = PlayerManager.Instance.playerProfiles[1].sprite;
        }

        #region UI_Events

        public void OnCancle()
        {
            if (canCancel)
            {
                StartCoroutine(WaitAndCancel());
            }
            // The roll happens on every press, even after the cancel window has passed, and the
            // button then greys out.
            randomNumberForMatchMaking = GanerateRandomNumber();
            ToggleCancelButton(true);
        }

        #endregion UI_Events
    }
}
