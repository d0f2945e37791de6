/*
 * Reward definitions that are configured once and copied each time a reward is handed out.
 * GetReward returns a fresh instance, so later changes to the result, such as RewardManager
 * rounding coin amounts, leave the configured entry untouched. RandomReward rolls its quantity
 * within a range, StaticReward keeps fixed values and a striker index, and the base version
 * returns null.
 */
using UnityEngine;

namespace Tag.Carrom
{
    [System.Serializable]
    public class BaseReward
    {
        public RewardType rewardType;

        public Rewards rewardsToGive;
        public Sprite rewardImage;

        public int quantityOfReward;

        public virtual BaseReward GetReward()
        {
            return null;
        }
    }
    [System.Serializable]
    public class RandomReward : BaseReward
    {
        public Vector2 rangeOfRewardQuantity;
        public int rewardGeneratingPossibility;
        public RewardGenerationType rewardGenerationType;

        public override BaseReward GetReward()
        {
            RandomReward returnReward = new RandomReward();
            returnReward.rewardsToGive = this.rewardsToGive;
            returnReward.rewardType = this.rewardType;
            returnReward.rewardImage = this.rewardImage;
            // The range bounds are truncated to int, and the max gets +1 because int Random.Range
            // excludes it; a range of (10, 50) yields 10 to 50 inclusive.
            returnReward.quantityOfReward = UnityEngine.Random.Range((int)this.rangeOfRewardQuantity.x, (int)this.rangeOfRewardQuantity.y + 1);
            return returnReward;
        }
    }
    [System.Serializable]
    public class StaticReward : BaseReward
    {
        public int strikerIndex;

        public override BaseReward GetReward()
        {
            StaticReward returnReward = new StaticReward();
            returnReward.rewardsToGive = this.rewardsToGive;
            returnReward.rewardType = this.rewardType;
            returnReward.rewardImage = this.rewardImage;
            returnReward.quantityOfReward = this.quantityOfReward;
            returnReward.strikerIndex = strikerIndex;
            return returnReward;
        }
    }
}
