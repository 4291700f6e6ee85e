// Stand-in for the UI extensions library's UICircle: a UI graphic of a circle, filled to a percentage;
// it keeps its fill as set; nothing is drawn.
namespace UnityEngine.UI.Extensions
{
    public class UICircle : MaskableGraphic
    {
        [SerializeField]
        private int m_fillPercent = 100;

        /// <summary>How much of the circle is filled, in percent.</summary>
        public int FillPercent
        {
            get { return m_fillPercent; }
            set
            {
                if (m_fillPercent == value)
                {
                    return;
                }
                m_fillPercent = value;
                SetVerticesDirty();
            }
        }
    }
}
