// Stand-in for the Unity engine's AudioClip: a sound asset with its length in seconds; no sound data.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField]
        private float m_Length;

        public float length
        {
            get { return m_Length; }
        }
    }
}
