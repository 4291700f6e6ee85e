// Stand-in for the text library's TMP_InputField: a UI input field that keeps its text, cut to the
// character limit when one is set (0 means no limit), as the library's input field does.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        [SerializeField]
        protected string m_Text = string.Empty;

        [SerializeField]
        protected int m_CharacterLimit;

        public string text
        {
            get { return m_Text; }
            set
            {
                string newText = value ?? string.Empty;
                if (m_CharacterLimit > 0 && newText.Length > m_CharacterLimit)
                {
                    newText = newText.Substring(0, m_CharacterLimit);
                }
                m_Text = newText;
            }
        }

        /// <summary>The most characters the text may hold; 0 for no limit. Applies to text set afterwards.</summary>
        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set { m_CharacterLimit = value; }
        }
    }
}
