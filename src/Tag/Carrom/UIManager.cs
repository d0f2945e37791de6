/*
 * Scene singleton holding Inspector references to the menu views, so other code opens screens
 * through UIManager.Instance. Awake depends on UserHandler.Instance and SoundManager.Instance
 * already existing: it has the user handler set up its view and starts the menu music.
 * DoShowInitialView waits for the data and game managers, then chooses the first screen for
 * non-guest players.
 */
using System.Collections;
using UnityEngine;

namespace Tag.Carrom
{
    public class UIManager : MonoBehaviour
    {
        public static UIManager Instance;

        public LoginView loginView;
        public GuestProfileView guestProfileView;
        public TopBarView topBarView;
        public MainView mainView;
        public HomeView homeView;

        public FindingOpponentFx findingOpponentView;
        public RoomSelection roomSelection;
        public ThemeSelectionView themeSelectionView;
        public StrikerPurchaseView strikerPurchaseView;
        public LeaderboardView leaderboardView;
        public FindingOppoentView findingOppoentView;

        public OfflineModeSelectionView offlineModeSelectionView;
        public WifiHostOrJoinView wifiHostOrJoinView;
        public AIPlayerSelectionView aiPlayerSelectionView;


        public ProcessView processView;
        public ProfileView profileView;
        public ShopView shopView;

        public LoginFailedView panelLoginFailedView;
        public FriendlyMatchView panelFriendlyMatchView;
        public FacebookFriendsView panelFacebookFriendView;
        public ChallengeView panelChallengeView;
        public FriendStatsticsView panelFriendStatsticsView;
        public PrivateMatchView panelPrivateMatchView;
        public JoinRoomView panelJoinRoomView;
        public PrivateRoomView panelPrivateRoomView;


        [Header("Level")]
        public LevelSelectionViewGamePlay panelLevelSelectionView;

        private void Awake()
        {
            Instance = this;
            UserHandler.Instance.InitializeView();
            SoundManager.Instance.PlayUIMusic();
        }

        private void Destroy()
        {
            LoadUIScene(false);
        }

        public void LoadUIScene(bool isLoad)
        {
        }

        private IEnumerator DoShowInitialView()
        {
            // Polls once per frame until both singletons have been assigned; yield return 0 waits
            // a frame, as yield return null does.
            while (DataManager.Instance == null || GameManager.Instance == null)
            {
                yield return 0;
            }
            // One further frame passes before their state is read.
            yield return 0;
            if (GameManager.Instance.currentGameMode != null) Debug.LogError(GameManager.Instance.currentGameMode + " ===== " + GameManager.Instance.currentGameMode.isViewControlByMe);
            // Guests, and players with no current game mode, get no view chosen here. Otherwise
            // the mode shows its own view if it controls views, or else the main view opens.
            if (DataManager.Instance.playerData.loginType != LoginType.GUEST && GameManager.Instance.currentGameMode != null)
            {
                if (GameManager.Instance.currentGameMode.isViewControlByMe)
                    GameManager.Instance.currentGameMode.ControlView();
                else
                    UIManager.Instance.mainView.ShowView();
            }
        }
    }
}
