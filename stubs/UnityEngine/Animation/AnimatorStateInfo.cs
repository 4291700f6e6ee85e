// Stand-in for the Unity engine's AnimatorStateInfo: the current state of an animator layer.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly int m_Name;
        private readonly float m_Length;

        internal AnimatorStateInfo(int shortNameHash, float length)
        {
            m_Name = shortNameHash;
            m_Length = length;
        }

        public int shortNameHash
        {
            get { return m_Name; }
        }

        /// <summary>
        /// The length in seconds of the state's clip; 0 when the state has none.
        /// </summary>
        public float length
        {
            get { return m_Length; }
        }
    }
}
