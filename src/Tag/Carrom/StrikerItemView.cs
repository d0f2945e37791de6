/*
 * Fills one striker card from its details. The card takes the striker's id as its index, shows the
 * lock overlay when the striker is locked, and shows the price only while it is not owned.
 * SetUseButton is called separately and shows either the use button or the in-use mark, never
 * both.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>One striker in the striker screen: its picture, price and use button.</summary>
    public class StrikerItemView : MonoBehaviour
    {
        public int index;
        public Image imageStriker;
        public Text textName;
        public Text textPrice;
        public GameObject goLocked;
        public GameObject goUse;
        public GameObject goInUse;

        public void SetData(StrikersDetails detail, bool isOwned, bool isLocked)
        {
            index = detail.id;
            imageStriker.sprite = detail.sprite3dUI;
            textName.text = detail.name;
            textPrice.text = detail.buyValue.ToString();
            goLocked.SetActive(isLocked);
            textPrice.gameObject.SetActive(!isOwned);
        }

        public void SetUseButton(bool isInUse)
        {
            goUse.SetActive(!isInUse);
            goInUse.SetActive(isInUse);
        }
    }
}
