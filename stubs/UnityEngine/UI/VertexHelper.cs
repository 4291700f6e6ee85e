// Stand-in for the Unity engine's VertexHelper: collects the vertices and triangles of a graphic's mesh; nothing is drawn with them.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        private readonly List<Vector3> m_Positions = new List<Vector3>();
        private readonly List<int> m_Indices = new List<int>();

        public void Clear()
        {
            m_Positions.Clear();
            m_Indices.Clear();
        }
    }
}
