// Stand-in for the Unity engine's legacy Animation component: keeps its clips, the default clip and which clip Play asked for; nothing is animated.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        [SerializeField]
        private AnimationClip m_Animation;

        [SerializeField]
        private AnimationClip[] m_Animations = new AnimationClip[0];

        [SerializeField]
        private bool m_PlayAutomatically = true;

        private AnimationClip playing;

        public AnimationClip clip
        {
            get { return m_Animation; }
            set { m_Animation = value; }
        }

        public bool playAutomatically
        {
            get { return m_PlayAutomatically; }
            set { m_PlayAutomatically = value; }
        }

        /// <summary>
        /// Plays the default clip; false when there is none.
        /// </summary>
        public bool Play()
        {
            playing = m_Animation;
            return playing != null;
        }

        /// <summary>
        /// Plays the clip of that name; false when the component has none.
        /// </summary>
        public bool Play(string animation)
        {
            AnimationClip found = GetClip(animation);
            if (found == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            playing = found;
            return true;
        }

        public void Stop()
        {
            playing = null;
        }

        public AnimationClip GetClip(string name)
        {
            if (m_Animation != null && m_Animation.name == name)
            {
                return m_Animation;
            }
            foreach (AnimationClip candidate in m_Animations)
            {
                if (candidate != null && candidate.name == name)
                {
                    return candidate;
                }
            }
            return null;
        }
    }
}
