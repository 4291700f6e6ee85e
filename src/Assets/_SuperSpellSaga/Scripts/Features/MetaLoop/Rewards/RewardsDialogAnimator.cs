/*
 * Drives the reward dialog's Animator through a trigger and a bool, and reports back when the
 * animator leaves its HideReward state. The owner registers a callback with
 * SetRewardHiddenCallback; the state events arrive through IAnimationStateEventListener.
 */
using System;
using Assets.GameToolBox.UnityUtilities.Animation.AnimationEvents;
using UnityEngine;
using UnityUtilities.Animation.AnimationEvents.Helpers;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards
{
    public class RewardsDialogAnimator : MonoBehaviour, IAnimationStateEventListener
    {
        private static class States
        {
            /// <summary>
            /// State events carry short-name hashes, so the name is hashed once and compared as an
            /// int.
            /// </summary>
            public static readonly int HideReward = Animator.StringToHash("HideReward");
        }

        [SerializeField]
        private Animator animator;

        private Action rewardHiddenCallback;

        public void SetRewardHiddenCallback(Action callback)
        {
            this.rewardHiddenCallback = callback;
        }

        public void ShowNextReward()
        {
            SetRemainingRewards(true);
            animator.SetTrigger("ShowNextReward");
        }

        public void ShowRewards()
        {
            SetRemainingRewards(true);
        }

        /// <summary>
        /// Fires the same trigger as ShowNextReward but clears HasRemainingRewards right after, so
        /// the animator sees the trigger with the bool false, which tells it no further reward
        /// follows.
        /// </summary>
        public void HideCurrentReward()
        {
            ShowNextReward();
            SetRemainingRewards(false);
        }

        public void SetRemainingRewards(bool hasRemainingRewards)
        {
            animator.SetBool("HasRemainingRewards", hasRemainingRewards);
        }

        void IAnimationStateEventListener.OnStateEventOccured(EAnimatorStateEventTypes stateEventTypes, int stateShortNameHash)
        {
            // Only the exit from HideReward invokes the callback; other states and other event
            // types are ignored.
            if (
                (stateShortNameHash == States.HideReward) &&
                (stateEventTypes == EAnimatorStateEventTypes.StateLeft)
            )
            {
                this.rewardHiddenCallback.TryInvoke();
            }
        }
    }
}
