/*
 * Shows a coin reward pop-up, then adds the coins on claim: 10000 with one message when the player
 * has no coins, otherwise 9000 with another.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Debug = Tag.Carrom.CarromDebug;
namespace Tag.Carrom
{
    public class FirstRewardView : BaseView
    {
        public TextMeshProUGUI textReward;
        public TextMeshProUGUI textRewardAmount;
        /// <summary>
        /// Set in ShowView and read in OnClaim, so a claim adds whatever amount the last ShowView
        /// chose.
        /// </summary>
        private int reward;
        
        public override void ShowView()
        {
            if(DataManager.Instance.playerData.coins == 0)
            {
                reward = 10000;
                textReward.text = "You did well.\nHave this coin to move forward.";
            }
            else
            {
                reward = 9000;
                textReward.text = "Well played!\nHere is your reward.";
            }
            textRewardAmount.text = reward + string.Empty;
            base.ShowView();
        }

        public void OnClaim()
        {
            SoundManager.Instance.PlayButtonSFX();
            DataManager.Instance.playerData.AddCoin(reward, false);
            HideView();
        }

        /// <summary>
        /// Press feedback: this sets full scale, and DecreaseObjectScale shrinks the object to
        /// 0.95.
        /// </summary>
        public void IncreaseObjectScale(GameObject obj)
        {
            obj.transform.localScale = Vector3.one * 1f;
        }

        public void DecreaseObjectScale(GameObject obj)
        {
            obj.transform.localScale = Vector3.one * .95f;
        }

        
    }
}
