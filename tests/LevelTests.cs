/*
 * Exercises the level side of the game, starting each test from a fresh guest sign-in: the tier
 * map and its level-finished animation, the energy counter and its timers, the out-of-energy
 * popup, the timed level chest, and power-ups granted by rewards. Each test drives the game
 * through Game.Tap lines delivered to the booted host. It reads results straight from the game's
 * singletons and view fields. Timed behaviour is awaited through Engine.RunUntil and
 * Engine.RunFrames rather than by sleeping.
 */
using System.Linq;
using EnergySuite;
using Tag.Carrom;
using UnityEngine;
using Xunit;

namespace Carrom.Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Read through the singleton on every use rather than stored, so it follows whatever view
        /// UIManager.Instance holds at that moment, including after a reboot.
        /// </summary>
        private static LevelSelectionViewGamePlay Map => UIManager.Instance.panelLevelSelectionView;

        /// <summary>The player picks level n and finishes it, as a level game would report.</summary>
        private static void FinishLevel(int number)
        {
            // The level number is placed on LevelManager before the event is raised, so the event
            // has that level to report. The chest test relies on five such calls, for levels 1 to
            // 5, to fill its five-level count.
            LevelManager.Instance.currentLevel = new LevelData { levelNumber = number };
            Game.Tap("EventManager.RaiseOnLevelOver");
        }

        [Fact]
        public void TheMapShowsTheTiersAndTheCurrentLevelAndAnimatesOnceAfterAFinishedLevel()
        {
            Game.SignInAsGuest();
            Game.Tap("LevelSelectionViewGamePlay.ShowView");

            // Six tier rows are expected under the map's parent. The first row's first two Level
            // entries are the ones the current-level checks below follow.
            Assert.Equal(6, Map.parent.childCount);
            Level first = Map.parent.GetChild(0).GetComponent<TierView>().tierLevels[0];
            Level second = Map.parent.GetChild(0).GetComponent<TierView>().tierLevels[1];
            Assert.True(first.imageCurrentlevel.gameObject.activeSelf);
            // A vertical normalized position of 1 means the scroll view opens at its top.
            Assert.Equal(1f, Map.scroll.verticalNormalizedPosition);

            // Level 1 is made current and CheckForAnimationPlay is called before the level is
            // finished. The hide and show after FinishLevel reopen the map, and the test treats
            // the raycast blocker turning off within the bound as the animation having played and
            // ended.
            LevelManager.Instance.currentLevel = new LevelData { levelNumber = 1 };
            Map.CheckForAnimationPlay();
            FinishLevel(1);
            Game.Tap("LevelSelectionViewGamePlay.HideView");
            Game.Tap("LevelSelectionViewGamePlay.ShowView");
            Assert.True(Engine.RunUntil(() => !Map.raycastBlocker.activeSelf, 5));

            // After level 1 is finished, the saved progress, the current-level marker and
            // LevelManager all move to level 2. The old marker is expected to be scaled to zero
            // rather than deactivated.
            Assert.Equal(2, DataManager.Instance.levelModeData.currentLevelNumber);
            Assert.Equal(Vector3.zero, first.imageCurrentlevel.transform.localScale);
            Assert.True(second.imageCurrentlevel.gameObject.activeSelf);
            Assert.Equal(2, LevelManager.Instance.currentLevel.levelNumber);

            // OnBack must both hide the map and bring MainView back.
            Game.Tap("LevelSelectionViewGamePlay.OnBack");
            Assert.True(Game.IsShown<MainView>());
            Assert.False(Game.IsShown<LevelSelectionViewGamePlay>());
        }

        [Fact]
        public void EnergyShowsItsAmountRefillsOnItsTimerAndInfiniteEnergyEndsByItself()
        {
            Game.SignInAsGuest();
            // Replaces the stored energy timer so the checks below finish within seconds. They
            // expect a cap of five, a countdown between 10 and 19 seconds right after one use, and
            // a full refill within 25.
            EnergySuiteConfig.AddStoredInfo(TimeValue.Energy, new TimeBasedValue(TimeValue.Energy, 0, 20, 5));
            Game.Tap("LevelSelectionViewGamePlay.ShowView");
            Assert.Equal("5/5", Map.amountOfEnergy.text);
            // At the cap, the timer text reads FULL instead of a countdown.
            Assert.Equal("FULL", Map.timeCounterOfEnergy.text);

            Game.Tap("EnergyManager.OnUseEnergy");
            Assert.Equal("4/5", Map.amountOfEnergy.text);
            Assert.Matches("^00Min 1[0-9]Sec$", Map.timeCounterOfEnergy.text);
            Assert.True(Engine.RunUntil(() => Map.amountOfEnergy.text == "5/5", 25));
            Assert.Equal("FULL", Map.timeCounterOfEnergy.text);

            // The line carries two arguments, 0 and 10. While infinite energy runs, the amount
            // shows the ∞ sign and the countdown is expected to be at most ten seconds.
            Game.Tap("EnergyManager.OnInitializeInfinateEnergy 0 10");
            Assert.Equal("∞", Map.amountOfEnergy.text);
            Assert.Matches("^00Min (10|0[0-9])Sec$", Map.timeCounterOfEnergy.text);
            // Infinite energy must switch itself off within 15 with no further tap, after which
            // the amount shows the cap again.
            Assert.True(Engine.RunUntil(() => !EnergyManager.Instance.IsInfinateEnergyOn(), 15));
            Assert.Equal("5/5", Map.amountOfEnergy.text);
        }

        [Fact]
        public void OutOfEnergyGivesAFreeGiftOnceThenEnergyForAVideo()
        {
            Game.SignInAsGuest();
            // Baseline read after sign-in. The gift and video amounts are checked as offsets from
            // it.
            int energy = EnergyManager.Instance.GetCurrentAmount();

            Game.Tap("OutOfEnergyView.ShowView");
            OutOfEnergyView view = Game.Find<OutOfEnergyView>();
            // The first showing offers the free gift. Claiming it adds 10 energy and closes the
            // popup.
            Assert.True(view.goButtonFree.activeSelf);
            Game.Tap("OutOfEnergyView.OnClaimGift");
            Assert.Equal(energy + 10, EnergyManager.Instance.GetCurrentAmount());
            Assert.False(Game.IsShown<OutOfEnergyView>());

            Game.Tap("OutOfEnergyView.ShowView");
            // Once the gift is used, the popup offers the video button instead, and a watched
            // video adds 3 more, for a total of energy + 13.
            Assert.True(view.goButtonWatchAd.activeSelf);
            Game.Tap("OutOfEnergyView.OnWatchAd");
            Assert.Equal(energy + 13, EnergyManager.Instance.GetCurrentAmount());

            Game.Tap("OutOfEnergyView.ShowView");
            Game.Tap("OutOfEnergyView.OnClose");
            Assert.False(Game.IsShown<OutOfEnergyView>());
        }

        [Fact]
        public void TheChestWaitsItsTimeCountsFiveLevelsAndThenGivesItsRewards()
        {
            Game.SignInAsGuest();
            LevelChestView chest = Game.Find<LevelChestView>();
            Game.Tap("LevelChestView.ShowView");
            Assert.Equal(LevelChestStatus.CLOSE, LevelChestManager.Instance.currentLevelChestStatus);
            // Only the first of the three status objects is active while the chest is closed.
            Assert.Equal(new[] { true, false, false }, chest.levelChestStatusDatas.Select(d => d.gameObjectToBeEnabled.activeSelf));
            // After 90 frames, the timer must read 3 or 4 hours in hh:mm:ss form.
            Engine.RunFrames(90);
            Assert.Matches("^0[34]:[0-5][0-9]:[0-5][0-9]$", chest.timerText.text);

            // Storing a new Level_Chest value and using one unit starts a short wait. The test
            // expects it to end, making the chest available, within 10 instead of hours.
            EnergySuiteConfig.AddStoredInfo(TimeValue.Level_Chest, new TimeBasedValue(TimeValue.Level_Chest, 0, 5, 1));
            EnergySuiteManager.Use(TimeValue.Level_Chest, 1);
            Assert.True(Engine.RunUntil(() => LevelChestManager.Instance.IsChestAvailable(), 10));
            Assert.Equal("0 / 5 Levels", chest.levelStatusText.text);
            // The timer text is cleared and another unit is used. The text must stay empty after
            // 90 frames, so the timer no longer writes once the chest is available.
            chest.timerText.text = "";
            EnergySuiteManager.Use(TimeValue.Level_Chest, 1);
            Engine.RunFrames(90);
            Assert.Equal("", chest.timerText.text);
            // Five finished levels make the chest claimable, matching the 0 / 5 count shown above.
            for (int i = 1; i <= 5; i++)
                FinishLevel(i);
            Assert.True(LevelChestManager.Instance.IsChestClaimable());

            PlayerData player = DataManager.Instance.playerData;
            int coins = player.coins, notes = player.notes;
            // Set before claiming. The checks below expect four visible reward texts, a gain in
            // coins or notes, and a coin gain that is a multiple of 10 (0 included).
            RewardManager.Instance.numberOfPossibiltyOfGeneratingCompulsoryReward = 100;
            Game.Tap("LevelChestView.OnButtonClick_ClaimReward");

            RewardsClaimView claimed = Game.Find<RewardsClaimView>();
            Assert.True(Game.IsShown<RewardsClaimView>());
            Assert.Equal(4, claimed.textRewards.Count(t => t.gameObject.activeSelf));
            Assert.True(player.coins > coins || player.notes > notes);
            Assert.Equal(0, (player.coins - coins) % 10);
            // Claiming returns the chest to CLOSE and resets the played-level count to 0.
            Assert.Equal(LevelChestStatus.CLOSE, LevelChestManager.Instance.currentLevelChestStatus);
            Assert.Equal(0, DataManager.Instance.levelModeData.numberOfPlayedLevelForLevelChest);
        }

        [Fact]
        public void PowerUpsFromAChestAreCountedAndKept()
        {
            // The returned PlayerPrefs folder is booted again below, to check that the counts were
            // stored and not only held in memory.
            string phone = Game.SignInAsGuest();

            // Two undo power-ups and one big-trajectory power-up are granted through the reward
            // path, not through a popup.
            RewardManager.Instance.ClaimReward(new RandomReward { rewardsToGive = Rewards.Undo_Power_Up, quantityOfReward = 2 });
            RewardManager.Instance.ClaimReward(new RandomReward { rewardsToGive = Rewards.Big_Trajactory_Power_Up, quantityOfReward = 1 });
            Assert.Equal(2, PowerUpsManager.Instance.undoPowerUp.numberOfPowerUps);

            Game.Boot(phone);
            Assert.Equal(2, PowerUpsManager.Instance.undoPowerUp.numberOfPowerUps);
            Assert.Equal(1, PowerUpsManager.Instance.bigTrajectoryPowerUp.numberOfPowerUps);
        }
    }
}
