// Stand-in for the Unity engine's AnimatorClipInfo: a clip that an animator layer is playing.
namespace UnityEngine
{
    public struct AnimatorClipInfo
    {
        private readonly AnimationClip m_Clip;

        internal AnimatorClipInfo(AnimationClip clip)
        {
            m_Clip = clip;
        }

        public AnimationClip clip
        {
            get { return m_Clip; }
        }
    }
}
