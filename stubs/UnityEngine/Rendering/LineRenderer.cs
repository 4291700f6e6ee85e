// Stand-in for the Unity engine's LineRenderer: keeps its points and colors; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Points live in a list that positionCount trims from the end or pads with zeros; SetPosition
    /// logs an error and ignores an index outside it.
    /// </summary>
    public class LineRenderer : Renderer
    {
        [SerializeField]
        private Color m_StartColor = Color.white;

        [SerializeField]
        private Color m_EndColor = Color.white;

        private readonly List<Vector3> m_Positions = new List<Vector3>();

        public Color startColor
        {
            get { return m_StartColor; }
            set { m_StartColor = value; }
        }

        public Color endColor
        {
            get { return m_EndColor; }
            set { m_EndColor = value; }
        }

        /// <summary>
        /// The number of points; growing the line adds points at the origin.
        /// </summary>
        public int positionCount
        {
            get { return m_Positions.Count; }
            set
            {
                int count = Mathf.Max(0, value);
                while (m_Positions.Count > count)
                {
                    m_Positions.RemoveAt(m_Positions.Count - 1);
                }
                while (m_Positions.Count < count)
                {
                    m_Positions.Add(Vector3.zero);
                }
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Count)
            {
                Debug.LogError("LineRenderer.SetPosition: index " + index + " is out of bounds.");
                return;
            }
            m_Positions[index] = position;
        }
    }
}
