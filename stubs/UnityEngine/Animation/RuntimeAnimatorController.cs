// Stand-in for the Unity engine's RuntimeAnimatorController: an animator controller asset with its clips; it holds no state machine.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        [SerializeField]
        private AnimationClip[] m_AnimationClips = new AnimationClip[0];

        public AnimationClip[] animationClips
        {
            get { return m_AnimationClips; }
        }
    }
}
