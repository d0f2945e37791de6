using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>The shop's coin and note packs in one scrolling list.</summary>
    public class ShopView : BaseView
    {
        public Scrollbar scrollbar;

        /// <summary>Opens the list at its top.</summary>
        public void Init()
        {
            SetScrollbarValue(true);
        }

        /// <summary>True scrolls to the top of the list, false to its end.</summary>
        public void SetScrollbarValue(bool isTop)
        {
            scrollbar.value = isTop ? 1 : 0;
        }
    }
}
