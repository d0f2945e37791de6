using UnityEngine;
using UnityEngine.UI;

namespace Tag.Carrom
{
    /// <summary>
    /// A small popup that shows a message. ShoView (spelled so by every caller) sets the message
    /// and shows it; HideView hides it.
    /// </summary>
    public class PopUpAnimation : MonoBehaviour
    {
        public Text textMessage;

        public void ShoView(string message)
        {
            textMessage.text = message;
            gameObject.SetActive(true);
        }

        public void HideView()
        {
            gameObject.SetActive(false);
        }
    }
}
