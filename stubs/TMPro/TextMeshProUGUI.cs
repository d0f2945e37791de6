// Stand-in for TextMeshPro's TextMeshProUGUI, the UI text component: holds its values; nothing is drawn.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
