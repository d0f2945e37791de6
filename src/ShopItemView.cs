/*
 * Waits each frame until the purchaser reports it is initialized, then looks up the store product
 * for the entry at productIndex and shows its localized price with a space after the first
 * character.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemView : MonoBehaviour
{
    public int productIndex;
    public Text textPriceText;

    void Start()
    {
        StartCoroutine(SetPriceText());
    }

    private IEnumerator SetPriceText()
    {
        while (!Tag.Carrom.IAPManager.Instance.purchaser.IsInitialized())
            yield return 0;

        string price = Tag.Carrom.Purchaser.m_StoreController.products.WithID(Tag.Carrom.IAPManager.Instance.products[productIndex].productId).metadata.localizedPriceString;

        if (!string.IsNullOrEmpty(price))
        {
            // The first character is split off with a space, so a price string "$0.99" is shown as
            // "$ 0.99".
            textPriceText.text = price[0] + " " + price.Substring(1);
        }
    }
}
