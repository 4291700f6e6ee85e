// Stand-in for the Unity engine's Sprite: a sprite asset with its rectangle in pixels; art is a blank placeholder.
namespace UnityEngine
{
    public class Sprite : Object
    {
        [SerializeField]
        private Rect m_Rect;

        public Rect rect
        {
            get { return m_Rect; }
        }
    }
}
