// Stand-in for Unity's UnityEngine.UI Scrollbar: its value stays between 0 and 1; nothing is drawn.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [SerializeField]
        private float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }
}
