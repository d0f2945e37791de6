using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>
    /// Base of every screen and popup: showing a view activates its GameObject, hiding it
    /// deactivates it.
    /// </summary>
    public class BaseView : MonoBehaviour
    {
        public virtual void ShowView()
        {
            gameObject.SetActive(true);
        }

        public virtual void HideView()
        {
            gameObject.SetActive(false);
        }
    }
}
