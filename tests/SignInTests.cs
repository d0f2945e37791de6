/*
 * Tests drive the sign-in flow of the running game through Game.Boot and Game.Tap, then read the
 * outcome from the views shown and from the DataManager, RoomManager and UserHandler singletons.
 * Game.Boot returns a string that several tests hand back to Game.Boot to launch again over the
 * same saved state, which is how they check that a login, an upload or a save outlived the launch.
 * Failures are provoked by booting without the server, by booting with prefs given as JSON, or by
 * pointing APIManager.serverUrl at an unreachable port or at a path under "missing/".
 */
using System.Text.RegularExpressions;
using Tag.Carrom;
using UnityEngine;
using Xunit;

namespace Carrom.Tests
{
    public class SignInTests
    {
        [Fact]
        public void FirstLaunchChecksTheConnectionAndOffersTheLogin()
        {
            Game.Boot();

            Assert.True(Game.IsShown<LoginView>());
            Assert.False(Game.IsShown<LoadingView>());
            Assert.False(Game.IsShown<MainView>());
        }

        [Fact]
        public void GuestLoginCreatesAGuestLoadsTheRoomsAndStartsTheTutorialOnce()
        {
            Game.Boot();

            Game.Tap("LoginView.OnGuest");

            PlayerData player = DataManager.Instance.playerData;
            // Guest names must be "Guest_" plus exactly four digits, e.g. Guest_0427, and the
            // tutorial must take over before any main view exists.
            Assert.Matches(new Regex("^Guest_\\d{4}$"), player.playerName);
            Assert.Equal(LoginType.GUEST, player.loginType);
            Assert.Equal(7, RoomManager.Instance.rooms.Count);
            Assert.NotNull(Game.Find<SlingShotTutorial_Manager>());
            Assert.Null(Game.Find<MainView>());

            Game.Tap("SlingShotTutorial_Manager.PlayGame");

            Assert.True(Game.IsShown<MainView>());
        }

        [Fact]
        public void FacebookLoginUsesTheStandInIdentityAndFetchesTheFriends()
        {
            Game.Boot();

            Game.Tap("LoginView.OnFB");
            Game.Tap("SlingShotTutorial_Manager.PlayGame");

            Assert.Equal(LoginType.FB, DataManager.Instance.playerData.loginType);
            Assert.Equal("100001", DataManager.Instance.playerData.facebookId);
            // Only that a friends list was fetched is checked, not what it holds.
            Assert.NotNull(UserHandler.Instance.friends);
            Assert.True(Game.IsShown<MainView>());
        }

        [Theory]
        [InlineData("LoginView.OnGuest", LoginType.GUEST)]
        [InlineData("LoginView.OnFB", LoginType.FB)]
        public void AReturningLaunchLogsInByItself(string login, LoginType loginType)
        {
            string phone = Game.Boot();
            Game.Tap(login);
            Game.Tap("SlingShotTutorial_Manager.PlayGame");
            string id = DataManager.Instance.UserId;

            // The second launch must skip the login view and come back as the same user with the
            // same login type.
            Game.Boot(phone);

            Assert.True(Game.IsShown<MainView>());
            Assert.False(Game.IsShown<LoginView>());
            Assert.Equal(id, DataManager.Instance.playerData._id);
            Assert.Equal(loginType, DataManager.Instance.playerData.loginType);
            // The top bar must show the loaded coin count as plain text, e.g. 4321 as "4321".
            Assert.Equal(DataManager.Instance.playerData.coins.ToString(), Game.Find<TopBarView>().textCoins.text);
        }

        [Fact]
        public void OldLocalProgressIsUploadedOnce()
        {
            // The prefs hold a "PD" entry whose value is itself a JSON string, hence the double
            // escaping; its "coin" field must come back as playerData.coins.
            string phone = Game.BootWithPrefs("{\"PD\":\"{\\\"loginType\\\":1,\\\"playerName\\\":\\\"Old Timer\\\",\\\"coin\\\":4321,\\\"playerLevel\\\":3}\"}");

            Assert.Equal("Old Timer", DataManager.Instance.playerData.playerName);
            Assert.Equal(4321, DataManager.Instance.playerData.coins);
            string id = DataManager.Instance.UserId;

            // Booting the same phone again must keep the id the first launch got, so the old
            // progress is not uploaded a second time under a new id.
            Game.Boot(phone);

            Assert.Equal(id, DataManager.Instance.playerData._id);
        }

        [Fact]
        public void WithoutTheServerTheLoginFailsOrOfflineModeOpensTheMainView()
        {
            Game.BootWithoutServer();

            Assert.True(Game.IsShown<LoginFailedView>());
            Assert.Equal("Failed To Connect !", Game.Find<LoginFailedView>().textMessage.text);

            // With offline mode on and the server still unreachable, redoing the view setup must
            // still land on the main view.
            GameManager.Instance.isOfflineMode = true;
            Game.Find<APIManager>().serverUrl = "http://127.0.0.1:1/";
            Game.Tap("UserHandler.InitializeView");

            Assert.True(Game.IsShown<MainView>());
            Assert.Equal(2, Game.Find<BottomButtonAnimation>().currentPanelIndex);
        }

        [Fact]
        public void ARefusedLoginShowsTheServersMessage()
        {
            // The saved UserId is one the server does not know, so its refusal text must be shown
            // as it came.
            Game.BootWithPrefs("{\"UserId\":\"unknown-player\"}");

            Assert.True(Game.IsShown<LoginFailedView>());
            Assert.Equal("User not found", Game.Find<LoginFailedView>().textMessage.text);

            // A fresh launch whose requests go to a path the server does not serve must also fail,
            // without leaving a ProcessView shown.
            Game.Boot();
            Game.Find<APIManager>().serverUrl += "missing/";
            Game.Tap("LoginView.OnGuest");
            Assert.True(Game.IsShown<LoginFailedView>());
            Assert.False(Game.IsShown<ProcessView>());
        }

        [Fact]
        public void AGuestLinksTheAccountToFacebook()
        {
            Game.Boot();
            Game.Tap("LoginView.OnGuest");
            Game.Tap("SlingShotTutorial_Manager.PlayGame");
            string id = DataManager.Instance.UserId;

            Game.Tap("FBLoginPushView.ShowView");
            Game.Tap("FBLoginPushView.OnFacebook");

            // Linking finishes over later frames, so frames run until both the push view and the
            // loading view have closed, with 15 as the limit.
            Assert.True(Engine.RunUntil(() => !Game.IsShown<FBLoginPushView>() && !Game.IsShown<LoadingView>(), 15));
            Assert.Equal(LoginType.FB, DataManager.Instance.playerData.loginType);
            Assert.Equal("100001", DataManager.Instance.playerData.facebookId);

            // Linking again against the broken path must end in a MessageView instead, again with
            // no ProcessView left up.
            Game.Find<APIManager>().serverUrl += "missing/";
            Game.Tap("FBLoginPushView.ShowView");
            Game.Tap("FBLoginPushView.OnFacebook");
            Assert.True(Game.IsShown<MessageView>());
            Assert.False(Game.IsShown<ProcessView>());
        }

        [Fact]
        public void SavingWaitsOnTheServerAndOffersARetryWhenItFails()
        {
            string phone = Game.Boot();
            Game.Tap("LoginView.OnGuest");
            Game.Tap("SlingShotTutorial_Manager.PlayGame");
            APIManager api = Game.Find<APIManager>();
            string server = api.serverUrl;

            // With the server unreachable, a save passed true must stop on SaveDataView rather
            // than carry on.
            api.serverUrl = "http://127.0.0.1:1/";
            Game.Tap("DataManager.SavePlayerData true");

            Assert.True(Game.IsShown<SaveDataView>());
            Assert.False(Game.IsShown<ProcessView>());

            api.serverUrl = server;
            // Changing coins before the retry makes the relaunch below prove the retry itself
            // wrote the data, since 777 comes from no earlier save.
            DataManager.Instance.playerData.coins = 777;
            Game.Tap("SaveDataView.OnRetry");

            Assert.False(Game.IsShown<SaveDataView>());
            Game.Boot(phone);
            Assert.Equal(777, DataManager.Instance.playerData.coins);
        }
    }
}
