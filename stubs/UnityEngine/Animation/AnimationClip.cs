// Stand-in for the Unity engine's AnimationClip: a clip asset with its length and whether it loops; nothing is animated.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        [SerializeField]
        private float m_Length;

        [SerializeField]
        private bool m_Loop;

        public AnimationClip()
        {
        }

        /// <summary>The clip of an animator controller's state: named after it, of the state's length.</summary>
        internal AnimationClip(string name, float length)
        {
            this.name = name;
            m_Length = length;
        }

        public float length
        {
            get { return m_Length; }
        }

        public bool isLooping
        {
            get { return m_Loop; }
        }
    }
}
