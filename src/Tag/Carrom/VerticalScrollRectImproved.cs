using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>The level map's scroll area.</summary>
    public class VerticalScrollRectImproved : ScrollRect
    {
    }
}
