// Stand-in for the Unity engine's Canvas: keeps its settings (camera, pixels per unit); nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        [SerializeField]
        private Camera m_Camera;

        [SerializeField]
        private float m_ReferencePixelsPerUnit = 100f;

        public Camera worldCamera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }

        public float referencePixelsPerUnit
        {
            get { return m_ReferencePixelsPerUnit; }
            set { m_ReferencePixelsPerUnit = value; }
        }
    }
}
