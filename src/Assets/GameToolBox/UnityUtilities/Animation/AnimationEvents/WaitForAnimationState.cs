/*
 * Coroutine yield instructions that pause until an Animator's current state on one layer becomes,
 * or stops being, a given state. Both compare the state's short name hash, so the string
 * constructors hash the name once and then defer to the int constructors. While the animator is
 * not yet initialized, both keep waiting whatever the hash is.
 */
using UnityEngine;
using UnityEngine.Serialization;
using YieldInstruction = UnityEngine.YieldInstruction;

namespace Assets.GameToolBox.UnityUtilities.Animation.AnimationEvents
{
    public class WaitForAnimationStateEnter : CustomYieldInstruction
    {
        private readonly int targetStateNameHash;
        private readonly Animator animator;
        private readonly int layer;

        public WaitForAnimationStateEnter(Animator animator, string stateName, int layer = 0) : this(animator,
            Animator.StringToHash(stateName), layer)
        {
        }

        public WaitForAnimationStateEnter(Animator animator, int targetStateNameHash, int layer = 0)
        {
            this.animator = animator;
            this.targetStateNameHash = targetStateNameHash;
            this.layer = layer;
        }

        /// <summary>
        /// Unity polls this each frame, and waiting ends only once the animator is initialized and
        /// the layer's current short name hash equals the target. For example, with a target of
        /// "Jump" and a current state of "Idle", this returns true and the coroutine keeps waiting.
        /// </summary>
        public override bool keepWaiting => !animator.isInitialized ||
                                            animator.GetCurrentAnimatorStateInfo(layer).shortNameHash !=
                                            targetStateNameHash;
    }


    public class WaitForAnimationStateLeave : CustomYieldInstruction
    {
        private readonly int targetStateNameHash;
        private readonly Animator animator;
        private readonly int layer;

        public WaitForAnimationStateLeave(Animator animator, string stateName, int layer = 0) : this(animator,
            Animator.StringToHash(stateName), layer)
        {
        }

        public WaitForAnimationStateLeave(Animator animator, int targetStateNameHash, int layer = 0)
        {
            this.animator = animator;
            this.targetStateNameHash = targetStateNameHash;
            this.layer = layer;
        }

        /// <summary>
        /// This mirrors the enter check: waiting continues while the current state still matches.
        /// If the initialized animator is already in a different state, the instruction finishes on
        /// its first poll.
        /// </summary>
        public override bool keepWaiting => !animator.isInitialized ||
                                            animator.GetCurrentAnimatorStateInfo(layer).shortNameHash ==
                                            targetStateNameHash;
    }
}
