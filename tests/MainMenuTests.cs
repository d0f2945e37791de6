/*
 * Checks the main menu's panels and popups, starting each test from a fresh guest sign-in. Covered
 * are panel switching, the sound settings, the free-reward ladder, the not-enough-coins popup, the
 * shop and its special pack, striker ownership, simple popups and the leaderboard tabs. Actions go
 * through Game.Tap lines, with any arguments after a space, and results are read from DataManager,
 * view fields and Game.IsShown. The shop test turns on store payment through Store and turns it
 * off again in a finally block, so later tests see the unpaid default.
 */
using Tag.Carrom;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Carrom.Tests
{
    public class MainMenuTests
    {
        [Fact]
        public void TheMainViewOpensOnTheAskedPanelAndTheBottomButtonsSwitchIt()
        {
            Game.SignInAsGuest();

            // With the stored default index 2, a plain ShowView must open HomeView. An index given
            // in the tap, here 0, must open ShopView instead.
            Game.Tap("CommonUIManager.SetMainViewDefaultPanelIndex 2");
            Game.Tap("MainView.ShowView");
            Assert.True(Game.IsShown<HomeView>());
            Game.Tap("MainView.ShowView 0");
            Assert.True(Game.IsShown<ShopView>());

            // Bottom button 1 must show StrikerPurchaseView and hide both other panels.
            Game.Tap("BottomButtonAnimation.OnButtonClick 1");
            Assert.True(Game.IsShown<StrikerPurchaseView>());
            Assert.False(Game.IsShown<ShopView>());
            Assert.False(Game.IsShown<HomeView>());
        }

        [Fact]
        public void SettingsFlipTheStoredSettings()
        {
            Game.SignInAsGuest();

            Game.Tap("SoundManager.ToggleMusic");
            Game.Tap("SoundManager.ToggleSound");
            Game.Tap("SoundManager.ToggleVibrate");

            // One tap per toggle is expected to leave all three stored settings false after a
            // fresh sign-in.
            Assert.False(DataManager.Instance.Music);
            Assert.False(DataManager.Instance.Sound);
            Assert.False(DataManager.Instance.Vibrate);
        }

        [Fact]
        public void TheFreeRewardGivesCoinsThenVideoRewardsInOrderAndNeedsAConnectionForVideos()
        {
            Game.SignInAsGuest();
            PlayerData player = DataManager.Instance.playerData;
            int coins = player.coins;
            FreeRewardView view = Game.Find<FreeRewardView>();
            Game.Tap("FreeRewardView.ShowView");

            // Slot 0 pays 100 coins once the reward popup is collected, then shows its
            // not-available button.
            Game.Tap("FreeRewardView.OnCollectReward 0");
            Game.Tap("RewardPopUpView.OnCollect");
            Assert.Equal(coins + 100, player.coins);
            Assert.True(view.buttonNotAvailableRewards[0].gameObject.activeSelf);

            // Slots 1 to 3 are collected in order. Together with slot 0, the test expects 600
            // coins and 5 notes in all, and CollectedReward at 4.
            Game.Tap("FreeRewardView.OnCollectReward 1");
            Game.Tap("RewardPopUpView.OnCollect");
            Game.Tap("FreeRewardView.OnCollectReward 2");
            Game.Tap("RewardPopUpView.OnCollect");
            Game.Tap("FreeRewardView.OnCollectReward 3");
            Game.Tap("RewardPopUpView.OnCollect");
            Assert.Equal(coins + 600, player.coins);
            Assert.Equal(5, player.notes);
            Assert.Equal(4, view.CollectedReward);

            // With the ad SDK reporting offline, a video slot must show the no-connection message
            // instead of a reward.
            Ads.AdsSdk.Util.online = false;
            Game.Tap("FreeRewardView.OnCollectReward 1");
            Assert.True(Game.IsShown<MessageView>());
            Assert.Equal("No Internet Connection!", Game.Find<MessageView>().textMsg.text);
        }

        [Fact]
        public void NotEnoughCoinsLeadsToTheShopOrToAVideoWorthAHundredCoins()
        {
            Game.SignInAsGuest();
            int coins = DataManager.Instance.playerData.coins;

            Game.Tap("MessageNotEnoughCoinsView.ShowView");
            // The video option adds exactly 100 coins and closes the popup.
            Game.Tap("MessageNotEnoughCoinsView.OnAdClick");
            Assert.Equal(coins + 100, DataManager.Instance.playerData.coins);
            Assert.False(Game.IsShown<MessageNotEnoughCoinsView>());

            Game.Tap("MessageNotEnoughCoinsView.ShowView");
            // The shop option must open ShopView with its scrollbar value at 1.
            Game.Tap("MessageNotEnoughCoinsView.OnShop");
            Assert.True(Game.IsShown<ShopView>());
            Assert.Equal(1, Game.Find<ShopView>().scrollbar.value);
        }

        [Fact]
        public void TheShopShowsTheStorePricesAndTheSpecialPackIsOnlyBoughtWhenTheStorePays()
        {
            Game.SignInAsGuest();
            PlayerData player = DataManager.Instance.playerData;
            int coins = player.coins;
            Game.Tap("ShopView.ShowView");
            // The price text carries the store's price with a space after the currency sign.
            Assert.Equal("$ 0.99", Game.Find<ShopView>().shopItemViews[0].textPriceText.text);

            Game.Tap("SpacialPackPopupView.ShowView");
            // Without store payment, buying product 3 closes the pack popup and leaves no
            // processing view. A later OnPurchased for a coin pack then adds no coins.
            Game.Tap("IAPManager.BuyProduct 3");
            Assert.False(Game.IsShown<SpacialPackPopupView>());
            Assert.False(Game.IsShown<ProcessView>());
            Game.Tap("IAPManager.OnPurchased coin_pack_1");
            Assert.Equal(coins, player.coins);

            // With payment on, the same purchase grants 20000 coins and striker 100. The finally
            // block restores the unpaid state even if a tap throws.
            Store.PayPurchases(true);
            try
            {
                Game.Tap("SpacialPackPopupView.ShowView");
                Game.Tap("IAPManager.BuyProduct 3");
            }
            finally
            {
                Store.PayPurchases(false);
            }
            Assert.Equal(coins + 20000, player.coins);
            Assert.Contains(100, player.userData.ownedStriker);
            Assert.False(Game.IsShown<SpacialPackPopupView>());
        }

        [Fact]
        public void StrikerTabsSlideAndAStrikerRewardIsOwnedEquippedAndSaved()
        {
            string phone = Game.SignInAsGuest();
            Game.Tap("StrikerPurchaseView.ShowView");
            StrikerPurchaseView view = UIManager.Instance.strikerPurchaseView;
            // Three strikers in all are split across the owned, unlocked and locked lists.
            Assert.Equal(3, view.ownedStrikers.Count + view._unlockedStrikers.Count + view._lockedStrikers.Count);
            StrikerPurchaseFx fx = Game.Find<StrikerPurchaseFx>();
            Vector3 start = fx.contentParent.transform.localPosition;

            // Selecting tab 1 must move the content parent away from its start position.
            Game.Tap("StrikerPurchaseFx.OnStrikerTypeSelect 1");
            Assert.NotEqual(start, fx.contentParent.transform.localPosition);

            // A striker reward both adds striker 2 to the owned list and equips it.
            RewardManager.Instance.ClaimReward(new StaticReward { rewardsToGive = Rewards.Striker, strikerIndex = 2 });
            Assert.Contains(view.ownedStrikers, s => s.index == 2);
            Assert.Equal(2, DataManager.Instance.playerData.currentStrikerId);
            // Runs until idle, bounded by 5, before rebooting from the same PlayerPrefs folder.
            // After the reboot, striker 2 must still be owned and equipped.
            Engine.RunUntilIdle(5);

            Game.Boot(phone);
            Assert.Contains(2, DataManager.Instance.playerData.userData.ownedStriker);
            Assert.Equal(2, DataManager.Instance.playerData.currentStrikerId);
        }

        [Fact]
        public void TheFirstRewardHelpComingSoonAndMessagePopupsShowAndClose()
        {
            Game.SignInAsGuest();
            int coins = DataManager.Instance.playerData.coins;

            Game.Tap("FirstRewardView.ShowView");
            // Showing the first-reward popup also brings up TopBarView, whose coin text must match
            // the balance after the 9000 claim.
            Assert.True(Game.IsShown<TopBarView>());
            Game.Tap("FirstRewardView.OnClaim");
            Assert.Equal(coins + 9000, DataManager.Instance.playerData.coins);
            Assert.Equal((coins + 9000).ToString(), Game.Find<TopBarView>().textCoins.text);
            Assert.False(Game.IsShown<FirstRewardView>());

            Game.Tap("HelpView.ShowView");
            Assert.True(Game.IsShown<HelpView>());
            Game.Tap("HelpView.OnOK");
            Assert.False(Game.IsShown<HelpView>());

            // Text after the method name is passed as an argument: a title here, and the message
            // for PopUpTextMessage below.
            Game.Tap("ComingSoonView.ShowView soon");
            Assert.True(Game.IsShown<ComingSoonView>());
            Game.Tap("ComingSoonView.HideView");
            Assert.False(Game.IsShown<ComingSoonView>());

            Game.Tap("PopUpTextMessage.ShowView Saved");
            Assert.Equal("Saved", Game.Find<PopUpTextMessage>().message.text);
            // The message text is set, yet the popup is not active in the hierarchy right after
            // the tap.
            Assert.False(Game.IsShown<PopUpTextMessage>());
        }

        [Fact]
        public void TheLeaderboardTabsSlide()
        {
            Game.SignInAsGuest();
            LeaderboardFx fx = Game.Find<LeaderboardFx>();
            Game.Tap("LeaderboardFx.ShowView");
            // The start position is read after ShowView, so the slide is measured from the shown
            // layout.
            Vector3 start = fx.contentParent.transform.localPosition;

            Game.Tap("LeaderboardFx.OnStrikerTypeSelect 1");

            Assert.NotEqual(start, fx.contentParent.transform.localPosition);
        }
    }
}
