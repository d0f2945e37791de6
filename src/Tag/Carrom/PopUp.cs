/*
 * Scene-wide holder of popup view references, kept in public fields and exposed through a static
 * Instance that is set in Awake.
 */
using UnityEngine;

namespace Tag.Carrom
{
    public class PopUp : MonoBehaviour
    {
        public static PopUp Instance;
        public ModeSelectionView modeSelectionView, modePracticeSelectionView, modeLocalSelectionView;
        public HelpView helpViewWiFiHotSpot, helpView;
        public GameObject goLostConnection;
        public SettingView settingView;
        public FreeRewardView freeRewardView;
        public ComingSoonView comingSoonView;
        public FBLoginPushView fbLoginPushView;
        public WatchAdView watchAdAndGetLifeView;
        public RewardPopUpView rewardPopUpView;
        public MessageView messageView;
        public PopUpTextMessage popUpTextMessage;
        public MessageNotEnoughCoinsView messageRoomNotEnoughCoinsView;
        public PopUpTextMessageWithoutBg popUpTextMessageWithoutBg;
        public RateUsPopUpView rateUsPopUpView;
        public SaveDataView popupSaveDataRetryView;
        public PopUpAnimation starterPack;
        public UserFeedbackView userFeedbackView;
        public LevelChestView levelChestView;
        public RewardsClaimView rewardsClaimView;
        public LoyaltyRegistrationView loyaltyRegistrationView;
        /// <summary>
        /// Other managers reach these views through Instance; for example, RoomManager shows
        /// messageView and RewardManager passes claimed rewards to rewardsClaimView. Instance stays
        /// null until this Awake runs, and a later instance replaces it.
        /// </summary>
        void Awake() => Instance = this;
    }
}
