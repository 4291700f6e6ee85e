// Stand-in for the Unity engine's Renderer: keeps whether it is enabled, its material and its sorting layer and order; nothing is drawn. Reading material gives the renderer its own copy of the shared material, as the engine does.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        [SerializeField]
        private Material m_Material;

        [SerializeField]
        private int m_SortingLayerID;

        [SerializeField]
        private int m_SortingOrder;

        private bool materialIsInstance;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Material; }
            set
            {
                m_Material = value;
                materialIsInstance = false;
            }
        }

        public Material material
        {
            get
            {
                if (m_Material != null && !materialIsInstance)
                {
                    m_Material = new Material(m_Material);
                    m_Material.name = m_Material.name + " (Instance)";
                    materialIsInstance = true;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                materialIsInstance = value != null;
            }
        }

        public int sortingLayerID
        {
            get { return m_SortingLayerID; }
            set { m_SortingLayerID = value; }
        }

        public string sortingLayerName
        {
            get { return SortingLayer.IDToName(m_SortingLayerID); }
            set { m_SortingLayerID = SortingLayer.NameToID(value); }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }
}
