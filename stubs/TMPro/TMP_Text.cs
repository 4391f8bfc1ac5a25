// Stands in for TextMesh Pro's TMP_Text (text is kept with its rich-text tags; nothing is drawn).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        [SerializeField] protected TMP_ColorGradient m_fontColorGradientPreset;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public TMP_ColorGradient colorGradientPreset
        {
            get { return m_fontColorGradientPreset; }
            set { m_fontColorGradientPreset = value; }
        }
    }
}
