// Stand-in for Unity's UnityEngine.UI Slider: its value stays within 0 and 1, a new slider's range.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField]
        protected float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }
}
