/*
 * Mirrors Mecanim states into Spine. When the Animator enters a state carrying this behaviour, the
 * state's first clip is read and its name is played on track 0 of the SkeletonAnimation on the
 * same object, looping if the clip loops.
 */
using Spine.Unity;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchArena.Views
{
    public class SpineAnimatorState : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            // While a transition is running, the state being entered is the next state, not the
            // current one, so its clip must be read from the next-state info; otherwise the
            // current state holds it.
            var entering = animator.IsInTransition(layerIndex)
                && animator.GetNextAnimatorStateInfo(layerIndex).fullPathHash == stateInfo.fullPathHash;
            var clip = (entering ? animator.GetNextAnimatorClipInfo(layerIndex) : animator.GetCurrentAnimatorClipInfo(layerIndex))[0].clip;
            var anim = animator.GetComponent<SkeletonAnimation>();
            anim.state.SetAnimation(0, clip.name, clip.isLooping);
        }
    }
}
