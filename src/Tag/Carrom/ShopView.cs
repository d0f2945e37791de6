using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>The shop: a row for each of IAPManager's products, in one scrolling list.</summary>
    public class ShopView : BaseView
    {
        public ShopItemView prefabShopItemView;
        public Transform content;
        public Scrollbar scrollbar;
        public List<ShopItemView> shopItemViews = new List<ShopItemView>();

        private void Awake()
        {
            Init();
        }

        /// <summary>Builds the product rows afresh and opens the list at its top.</summary>
        public void Init()
        {
            foreach (ShopItemView item in shopItemViews)
                Destroy(item.gameObject);
            shopItemViews.Clear();
            for (int i = 0; i < IAPManager.Instance.products.Count; i++)
            {
                ShopItemView item = Instantiate(prefabShopItemView, content);
                item.productIndex = i;
                shopItemViews.Add(item);
            }
            SetScrollbarValue(true);
        }

        /// <summary>True scrolls to the top of the list, false to its end.</summary>
        public void SetScrollbarValue(bool isTop)
        {
            scrollbar.value = isTop ? 1 : 0;
        }
    }
}
