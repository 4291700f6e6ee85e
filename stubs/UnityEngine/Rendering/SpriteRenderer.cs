// Stand-in for the Unity engine's SpriteRenderer: keeps its sprite and color; nothing is drawn. A new one
// has the engine's default sprite material, as in the engine.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite m_Sprite;

        [SerializeField]
        private Color m_Color = Color.white;

        public SpriteRenderer()
        {
            sharedMaterial = new Material(Shader.Find("Sprites/Default"));
        }

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }
}
