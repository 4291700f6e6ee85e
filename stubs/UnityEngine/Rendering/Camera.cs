// Stand-in for the Unity engine's Camera: keeps its settings; Camera.main is the first enabled camera on an active object (the stand-in keeps no tags). Nothing is rendered.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField]
        private DepthTextureMode m_DepthTextureMode;

        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.isActiveAndEnabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public DepthTextureMode depthTextureMode
        {
            get { return m_DepthTextureMode; }
            set { m_DepthTextureMode = value; }
        }
    }
}
