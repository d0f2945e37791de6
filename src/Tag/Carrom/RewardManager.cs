/*
 * Builds chest rewards and applies claimed rewards to the player. GetRandomRewards draws copies
 * from the configured pool in two phases: first a fixed number of Compulsory entries, then the
 * remaining slots from Possibly entries or, by chance, further Compulsory ones. It never reuses an
 * entry within one chest. ClaimReward routes each reward by kind to a handler that updates
 * DataManager, PowerUpsManager, EnergyManager or the striker shop view, and ClaimRewards applies a
 * whole list before passing it to the claim popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tag.Carrom
{
    public class RewardManager : MonoBehaviour
    {
        public static RewardManager Instance;
        [Header("Chest Reward Settings")]
        public List<RandomReward> mainRandomRewards;
        /// <summary>
        /// Must not exceed the number of Compulsory entries in mainRandomRewards: with the list
        /// empty, Random.Range(0, 0) gives index 0 and the lookup throws.
        /// </summary>
        public int numberOfRewardsToGiveFromCompulsoryRewards;
        public int totalNumberOfRewardsToGiveInChest;
        /// <summary>
        /// A percentage threshold compared against a roll from 0 to 100. A value of 0 still lets a
        /// roll of 0 through, and 100 always passes.
        /// </summary>
        public int numberOfPossibiltyOfGeneratingCompulsoryReward;

        private void Awake()
        {
            Instance = this;
        }

        public List<BaseReward> GetRandomRewards()
        {
            #region Seprating List
            List<RandomReward> tempRemainingRewardsInCompulsoryList = new List<RandomReward>(mainRandomRewards.FindAll(x => x.rewardGenerationType == RewardGenerationType.Compulsory));
            List<RandomReward> tempRemainingRewardsInPossiblyList = new List<RandomReward>(mainRandomRewards.FindAll(x => x.rewardGenerationType == RewardGenerationType.Possibly));
            tempRemainingRewardsInPossiblyList = GetRewardsListDescendinPossibilityWise(tempRemainingRewardsInPossiblyList);
            #endregion

            List<BaseReward> tempRewards = new List<BaseReward>();
            // Counts the slots left after the compulsory phase. If the compulsory count is above
            // the total, this goes negative and the second phase adds nothing.
            int remainingNumberOfRewards = totalNumberOfRewardsToGiveInChest;
            #region RandomlyGettingFromCompulsoryReward
            for (int i = 0; i < numberOfRewardsToGiveFromCompulsoryRewards; i++)
            {
                int tempIndex = UnityEngine.Random.Range(0, tempRemainingRewardsInCompulsoryList.Count);

                tempRewards.Add((RandomReward)tempRemainingRewardsInCompulsoryList[tempIndex].GetReward());
                // Removing the drawn entry keeps the same reward definition from appearing twice
                // in one chest.
                tempRemainingRewardsInCompulsoryList.Remove(tempRemainingRewardsInCompulsoryList[tempIndex]);
                remainingNumberOfRewards--;
            }
            #endregion
            #region RandomlyGettingFromPossiblyReward
            // The bound is fixed before the loop and each pass adds at most one reward, so the
            // chest comes out shorter than totalNumberOfRewardsToGiveInChest whenever both lists
            // run dry.
            for (int i = 0; i < remainingNumberOfRewards; i++)
            {
                int possibility = UnityEngine.Random.Range(0, 101);
                int compulsoryCheck = UnityEngine.Random.Range(0, 101);

                // A slot can draw another Compulsory entry while one is still left.
                if (compulsoryCheck <= numberOfPossibiltyOfGeneratingCompulsoryReward && tempRemainingRewardsInCompulsoryList.Count > 0)
                {
                    int tempIndex = UnityEngine.Random.Range(0, tempRemainingRewardsInCompulsoryList.Count);
                    tempRewards.Add((RandomReward)tempRemainingRewardsInCompulsoryList[tempIndex].GetReward());
                    tempRemainingRewardsInCompulsoryList.Remove(tempRemainingRewardsInCompulsoryList[tempIndex]);
                    continue;
                }

                // Walks the list in descending possibility order and takes the first entry whose
                // possibility is at least the roll, falling back to the last entry. With
                // possibilities 80, 50, 20, a roll of 60 or 30 takes the 80 entry, and a roll of
                // 90 matches none and takes the 20 entry. An empty list adds nothing for this
                // slot.
                for (int k = 0; k < tempRemainingRewardsInPossiblyList.Count; k++)
                {
                    if (possibility <= tempRemainingRewardsInPossiblyList[k].rewardGeneratingPossibility || k == tempRemainingRewardsInPossiblyList.Count - 1)
                    {
                        tempRewards.Add((RandomReward)tempRemainingRewardsInPossiblyList[k].GetReward());
                        tempRemainingRewardsInPossiblyList.Remove(tempRemainingRewardsInPossiblyList[k]);
                        break;
                    }
                }
            }
            #endregion
            return tempRewards;
        }

        public void ClaimRewards(List<BaseReward> rewards)
        {
            foreach (var item in rewards)
            {
                ClaimReward(item);
            }
            // The popup gets the list after claiming, so it shows quantities as the handlers left
            // them, such as rounded coin amounts.
            PopUp.Instance.rewardsClaimView.OnGenerateRewards(rewards);
        }
        /// <summary>
        /// A List&lt;StaticReward&gt; cannot be passed as a List&lt;BaseReward&gt;, so the items
        /// are gathered into a new list for the popup while each one is claimed.
        /// </summary>
        public void ClaimRewards(List<StaticReward> rewards)
        {
            List<BaseReward> tempDataRewards = new List<BaseReward>();
            foreach (var item in rewards)
            {
                tempDataRewards.Add(item);
                ClaimReward(item);
            }
            PopUp.Instance.rewardsClaimView.OnGenerateRewards(tempDataRewards);
        }
        public void ClaimReward(BaseReward reward)
        {
            // Reward kinds without a case here are ignored.
            switch (reward.rewardsToGive)
            {
                case Rewards.Coins:
                    OnCoinsGeneration(reward);
                    break;
                case Rewards.Notes:
                    OnNotesGeneration(reward);
                    break;
                case Rewards.Energy:
                    OnEnergyGeneration(reward);
                    break;
                case Rewards.Striker:
                    OnStrikerGeneration(reward);
                    break;
                case Rewards.Undo_Power_Up:
                    OnUndoPowerUpGeneration(reward);
                    break;
                case Rewards.Big_Trajactory_Power_Up:
                    OnBigTrajactoryPowerUpGeneration(reward);
                    break;
            }
        }
        public void OnCoinsGeneration(BaseReward reward)
        {
            // Rounds down to a multiple of 10 and writes the result back into the reward, so the
            // shown amount matches what is added: 47 becomes 40, and anything under 10 becomes 0.
            reward.quantityOfReward = reward.quantityOfReward - (reward.quantityOfReward % 10);
            DataManager.Instance.playerData.AddCoin(reward.quantityOfReward, false);
        }
        public void OnNotesGeneration(BaseReward reward)
        {
            DataManager.Instance.playerData.AddNotes(reward.quantityOfReward, false);
        }
        public void OnBigTrajactoryPowerUpGeneration(BaseReward reward)
        {
            PowerUpsManager.Instance.bigTrajectoryPowerUp.AddPowerUps(reward.quantityOfReward);
        }
        public void OnUndoPowerUpGeneration(BaseReward reward)
        {
            PowerUpsManager.Instance.undoPowerUp.AddPowerUps(reward.quantityOfReward);
        }
        public void OnStrikerGeneration(BaseReward reward)
        {
            // The cast requires a StaticReward; any other BaseReward whose rewardsToGive is
            // Striker throws InvalidCastException here.
            StaticReward data = (StaticReward)reward;
            int index = data.strikerIndex;
            // The striker is added and saved only when it is new, but it is equipped either way.
            if (!DataManager.Instance.playerData.userData.ownedStriker.Contains(index))
            {
                DataManager.Instance.playerData.userData.ownedStriker.Add(index);
                DataManager.Instance.playerData.Save(false);
            }
            DataManager.Instance.playerData.currentStrikerId = index;
            DataManager.Instance.currentStrikerId = index;
            StrikersDetails tempData = DataManager.Instance.GetStrikerDetatils(index);
            reward.rewardImage = tempData.sprite3dUI;
            // GetStrikerItemViewIn returns null when no view has this index; the Remove calls then
            // change nothing, and UpdateView2 receives null.
            StrikerItemView view = this.GetStrikerItemViewIn(index);
            UIManager.Instance.strikerPurchaseView._unlockedStrikers.Remove(view);
            UIManager.Instance.strikerPurchaseView._lockedStrikers.Remove(view);
            UIManager.Instance.strikerPurchaseView.ownedStrikers.Remove(view);
            UIManager.Instance.strikerPurchaseView.UpdateView2(tempData, view);
            UIManager.Instance.strikerPurchaseView.SetUseButtons();
        }

        public void OnEnergyGeneration(BaseReward reward)
        {
            EnergyManager.Instance.OnAddEnergy(reward.quantityOfReward);
        }

        /// <summary>
        /// Searches the unlocked, then the locked, then the owned views, and returns the first with
        /// a matching index, or null.
        /// </summary>
        private StrikerItemView GetStrikerItemViewIn(int index)
        {
            StrikerItemView tempView = UIManager.Instance.strikerPurchaseView._unlockedStrikers.Find(x => x.index == index);
            if (tempView != null)
            {
                return tempView;
            }
            tempView = UIManager.Instance.strikerPurchaseView._lockedStrikers.Find(x => x.index == index);
            if (tempView != null)
            {
                return tempView;
            }
            tempView = UIManager.Instance.strikerPurchaseView.ownedStrikers.Find(x => x.index == index);
            return tempView;
        }
        private List<RandomReward> GetRewardsListDescendinPossibilityWise(List<RandomReward> list)
        {
            List<RandomReward> templist = new List<RandomReward>(list);
            templist.Sort(delegate (RandomReward x, RandomReward y)
            {
                return this.DescendingOrderComparor(x.rewardGeneratingPossibility, y.rewardGeneratingPossibility);
            });
            return templist;
        }

        /// <summary>
        /// Inverts the usual ordering so that Sort puts larger values first. List.Sort is not
        /// stable, so entries with equal possibility may come out in either order.
        /// </summary>
        private int DescendingOrderComparor(int x, int y)
        {
            if (x < y)
            {
                return 1;
            }
            else if (x > y)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
}
