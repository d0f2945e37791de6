// Stand-in for Unity's UnityEngine.UI InputField: holds its text; nothing is drawn or typed.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField]
        protected string m_Text = string.Empty;

        // As in Unity: null becomes empty, and a single-line field drops line breaks and tabs.
        public string text
        {
            get { return m_Text; }
            set { m_Text = (value ?? string.Empty).Replace("\0", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty); }
        }
    }
}
