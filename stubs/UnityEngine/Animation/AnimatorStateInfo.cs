// Stand-in for the Unity engine's AnimatorStateInfo: the current state of an animator layer.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly int m_Name;
        private readonly float m_Length;
        private readonly int m_FullPath;

        internal AnimatorStateInfo(int shortNameHash, float length, int fullPathHash)
        {
            m_Name = shortNameHash;
            m_Length = length;
            m_FullPath = fullPathHash;
        }

        public int shortNameHash
        {
            get { return m_Name; }
        }

        /// <summary>
        /// The hash of the state's name with its layer's ("Base Layer.Idle"); 0 when there is no state.
        /// </summary>
        public int fullPathHash
        {
            get { return m_FullPath; }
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
