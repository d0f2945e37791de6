// Stand-in for Unity's UnityEngine.UI Selectable: holds whether it is interactable and its target graphic.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;

        [SerializeField]
        private Graphic m_TargetGraphic;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        // The graphic the selectable tints. Unity's editor points it at the object's own Graphic when the
        // component is added; objects built in code get the same on first use.
        public Image image
        {
            get
            {
                if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
                return m_TargetGraphic as Image;
            }
            set { m_TargetGraphic = value; }
        }
    }
}
