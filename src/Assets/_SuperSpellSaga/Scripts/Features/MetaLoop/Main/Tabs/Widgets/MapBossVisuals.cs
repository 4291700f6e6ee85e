/*
 * Keeps a Spine skeleton's looping animation in step with a map boss's animator state. SetState
 * forces the animator into the requested state. Entering Locked, Active or Finished fires a
 * listener that loops the matching skeleton animation. The change cross-fades over
 * transitionDuration seconds unless the last SetState asked for an instant change.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Map.Helpers;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityUtilities.Animation;
using UnityUtilities.Animation.AnimationEvents.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets
{
	public class MapBossVisuals : MonoBehaviour
	{
		[SerializeField]
		private AdvancedAnimator animator;
		[SerializeField]
		private SkeletonAnimation skeletonAnimation;
		[SerializeField]
		private float transitionDuration = 1f;

		/// <summary>
		/// PlayAnimation reads this when a state-entered event arrives, so it holds the flag from
		/// the most recent SetState call.
		/// </summary>
		private bool instant;

		private void Awake()
		{
			animator.Animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, "Locked", OnEnterLockedState);
			animator.Animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, "Active", OnEnterActiveState);
			animator.Animator.AddEventListener(EAnimatorStateEventTypes.StateEntered, "Finished", OnEnterFinishedState);
		}

		public void SetState(EMapBossStates state, bool instant)
		{
			this.instant = instant;
			animator.SetTrigger("ForceState");
			animator.SetInteger("State", (int)state);
		}

		private void OnEnterActiveState()
		{
			PlayAnimation("active");
		}

		private void OnEnterLockedState()
		{
			PlayAnimation("inactive");
		}

		private void OnEnterFinishedState()
		{
			PlayAnimation("done");
		}

		private void PlayAnimation(string animationName)
		{
			TrackEntry trackEntry = skeletonAnimation.state.SetAnimation(0, animationName, true);
			trackEntry.MixDuration = instant ? 0f : transitionDuration;
		}
	}
}
