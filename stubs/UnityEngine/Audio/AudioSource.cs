// Stand-in for the Unity engine's AudioSource: nothing is heard. It keeps its clip and settings, and isPlaying holds from Play until Stop.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip m_audioClip;

        [SerializeField]
        private float m_Volume = 1f;

        [SerializeField]
        private float m_Pitch = 1f;

        [SerializeField]
        private bool m_Loop;

        private float playbackTime;

        public AudioClip clip
        {
            get { return m_audioClip; }
            set { m_audioClip = value; }
        }

        /// <summary>
        /// The volume, kept between 0 and 1.
        /// </summary>
        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public float pitch
        {
            get { return m_Pitch; }
            set { m_Pitch = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        /// <summary>
        /// The playback position in seconds, as last set.
        /// </summary>
        public float time
        {
            get { return playbackTime; }
            set { playbackTime = Mathf.Max(0f, value); }
        }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = m_audioClip != null;
        }

        public void Stop()
        {
            isPlaying = false;
            playbackTime = 0f;
        }
    }
}
