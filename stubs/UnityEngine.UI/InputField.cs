// Stand-in for Unity's UnityEngine.UI InputField: setting text raises onValueChanged; nothing is drawn or typed.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        protected string m_Text = string.Empty;

        [SerializeField]
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        [SerializeField]
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        // As in Unity: null becomes empty, a single-line field drops line breaks and tabs, and the
        // listeners hear only a real change.
        public string text
        {
            get { return m_Text; }
            set
            {
                string newText = (value ?? string.Empty).Replace("\0", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty);
                if (m_Text == newText) return;
                m_Text = newText;
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        // Unity raises this when the field loses focus; here the host or a test invokes it.
        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }
    }
}
