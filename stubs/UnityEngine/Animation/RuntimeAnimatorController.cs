// Stand-in for the Unity engine's RuntimeAnimatorController: an animator controller asset with its clips and the state-machine behaviours that its states run; it holds no transitions.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        [SerializeField]
        private AnimationClip[] m_AnimationClips = new AnimationClip[0];

        /// <summary>
        /// The behaviours attached to the controller's states; each runs on entering and leaving
        /// any state.
        /// </summary>
        [SerializeField]
        private StateMachineBehaviour[] m_StateMachineBehaviours = new StateMachineBehaviour[0];

        public AnimationClip[] animationClips
        {
            get { return m_AnimationClips; }
        }

        internal StateMachineBehaviour[] StateMachineBehaviours
        {
            get { return m_StateMachineBehaviours; }
        }
    }
}
