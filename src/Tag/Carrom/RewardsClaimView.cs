/*
 * Fills the popup's reward rows from a list: row i shows the i-th reward's image and quantity, and
 * rows past the end of the list are hidden. With 2 rewards and 4 rows, rows 2 and 3 are off.
 */
using System.Collections.Generic;
using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>Shows the rewards just given, one row each.</summary>
    public class RewardsClaimView : BaseView
    {
        public Image[] imageRewards;
        public Text[] textRewards;

        public void OnGenerateRewards(List<BaseReward> rewards)
        {
            // Rewards beyond the number of rows are not shown; textRewards needs at least as many
            // entries as imageRewards.
            for (int i = 0; i < imageRewards.Length; i++)
            {
                bool isShown = i < rewards.Count;
                imageRewards[i].gameObject.SetActive(isShown);
                textRewards[i].gameObject.SetActive(isShown);
                if (isShown)
                {
                    imageRewards[i].sprite = rewards[i].rewardImage;
                    textRewards[i].text = rewards[i].quantityOfReward.ToString();
                }
            }
            ShowView();
        }
    }
}
