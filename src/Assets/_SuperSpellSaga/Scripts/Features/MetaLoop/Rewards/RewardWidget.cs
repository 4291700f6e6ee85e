/*
 * Base classes for the widgets that present a group of rewards. ShowRewards(callback) starts one
 * presentation, subclasses report when they are done through Finish, and the callback is invoked
 * from Finish. The generic subclass narrows a mixed reward list down to one reward type before the
 * typed SetRewards sees it.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards
{
    public abstract class RewardWidget : AWidget
    {
        public bool IsShowing { get; private set; }

        private Action finishedCallback;

        /// <summary>
        /// Sets the rewards that shall be presented.
        /// The method may filter rewards that are not supposed to be presented.
        /// </summary>
        public abstract void SetRewards(List<IReward> rewards);

        /// <summary>
        /// Calls made while a presentation is running are ignored, and their callback is never
        /// stored. With nothing to show, Finish runs immediately, so the callback can fire before
        /// this method returns.
        /// </summary>
        public void ShowRewards(Action finishedCallback)
        {
            if (!IsShowing)
            {
                this.finishedCallback = finishedCallback;
                IsShowing = true;

                if (HasRewardsToShow())
                {
                    ShowRewards();
                }
                else
                {
                    Finish();
                }
            }
        }

        protected abstract void ShowRewards();

        protected abstract bool HasRewardsToShow();

        /// <summary>
        /// Guarded by IsShowing, so a second Finish in the same presentation does not invoke the
        /// callback again.
        /// </summary>
        protected void Finish()
        {
            if (this.IsShowing)
            {
                this.IsShowing = false;
                this.finishedCallback.TryInvoke();
            }
        }
    }

    public abstract class RewardWidget<T> : RewardWidget where T : class, IReward
    {
        public abstract void SetRewards(List<T> rewards);

        /// <summary>
        /// Sealed so subclasses only deal with their own reward type. Entries that are not a T,
        /// including nulls, are dropped, and the order of the rest is kept.
        /// </summary>
        public sealed override void SetRewards(List<IReward> rewards)
        {
            var filteredRewards = new List<T>();
            foreach (var reward in rewards)
            {
                var convertedReward = reward as T;
                if (convertedReward != null)
                {
                    filteredRewards.Add(convertedReward);
                }
            }

            this.SetRewards(filteredRewards);
        }
    }

}
