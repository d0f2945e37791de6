using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>
    /// Blocks the screen while something is being processed, with an optional message.
    /// </summary>
    public class ProcessView : BaseView
    {
        public Text textMessage;

        public override void ShowView()
        {
            ShowView(string.Empty);
        }

        public void ShowView(string message)
        {
            textMessage.text = message;
            base.ShowView();
        }
    }
}
