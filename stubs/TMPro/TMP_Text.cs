// Stand-in for TextMeshPro's TMP_Text: holds its string, colour and font material; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField]
        protected string m_text = string.Empty;

        private Material m_fontMaterial;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        // As in TextMeshPro, the first read makes a material of this text's own, so changing it touches no other text.
        public Material fontMaterial
        {
            get
            {
                if (m_fontMaterial == null) m_fontMaterial = new Material(null) { name = name + " (Instance)" };
                return m_fontMaterial;
            }
        }
    }
}
