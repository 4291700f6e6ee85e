// Stand-in for the text library's TMP_Text: the base of its text components, on the UI stand-in's
// MaskableGraphic; it keeps its text and settings as set; nothing is laid out or drawn, so auto-sizing
// leaves the font size as it is.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField]
        protected string m_text = string.Empty;

        [SerializeField]
        protected bool m_enableWordWrapping = true;

        [SerializeField]
        protected float m_fontSize = 36f;

        [SerializeField]
        protected bool m_enableAutoSizing;

        public virtual string text
        {
            get { return m_text; }
            set
            {
                string newText = value ?? string.Empty;
                if (m_text == newText)
                {
                    return;
                }
                m_text = newText;
                SetVerticesDirty();
            }
        }

        public bool enableWordWrapping
        {
            get { return m_enableWordWrapping; }
            set
            {
                if (m_enableWordWrapping == value)
                {
                    return;
                }
                m_enableWordWrapping = value;
                SetVerticesDirty();
            }
        }

        public float fontSize
        {
            get { return m_fontSize; }
            set
            {
                if (m_fontSize == value)
                {
                    return;
                }
                m_fontSize = value;
                SetVerticesDirty();
            }
        }

        public bool enableAutoSizing
        {
            get { return m_enableAutoSizing; }
            set
            {
                if (m_enableAutoSizing == value)
                {
                    return;
                }
                m_enableAutoSizing = value;
                SetVerticesDirty();
            }
        }

        /// <summary>Lays the text out at once; nothing is laid out in the stand-in, so nothing changes.</summary>
        public void ForceMeshUpdate(bool ignoreActiveState = false)
        {
        }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
