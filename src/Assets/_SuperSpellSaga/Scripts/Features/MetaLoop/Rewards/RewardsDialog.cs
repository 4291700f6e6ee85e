/*
 * A dialog that plays an intro, shows each reward widget in turn, optionally plays an outro, and
 * then closes. OnOpen picks the intro by the context's condition type or falls back to the
 * default, and it takes the rewards from the context or subscribes to RewardsReceivedSignal. The
 * renderer's opened event starts the intro. SetupRewards triggers the intro's hide, and when that
 * hide animation ends the reward widgets are shown one at a time, each widget's completion
 * callback advancing to the next. OnClose destroys the intro and outro and invokes the context's
 * close callback.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Helpers;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards
{
    public class RewardsDialog : ADialog
    {
        [System.Serializable]
        private class IntroEntry
        {
            public EConditionType ConditionType;
            public RewardIntro Intro;
            /// <summary>
            /// Optional. Without an outro the dialog closes right after the last reward.
            /// </summary>
            public RewardIntro Outro;
        }

        [SerializeField] private RewardIntro defaultIntro;
        [SerializeField] private IntroEntry[] conditionIntros;
        /// <summary>
        /// Each prefab is instantiated once in InitializeView, and the instances are reused every
        /// time the dialog opens.
        /// </summary>
        [SerializeField] private List<RewardWidget> rewardWidgetPrefabs;

        [SerializeField] private Animator animator;
        [SerializeField] private Transform introContainer;
        [SerializeField] private Transform outroContainer;
        [SerializeField] private Transform rewardWidgetContainer;

        private List<RewardWidget> rewardWidgets;

        private RewardWidget currentRewardWidget;
        /// <summary>
        /// Reset to -1 on open, so the first increment in ShowNextReward selects widget 0.
        /// </summary>
        private int currentRewardWidgetIndex;

        private RewardIntro intro;
        private RewardIntro outro;

        private Action onCloseCallback;

        protected override void InitializeView()
        {
            base.InitializeView();
            
            rewardWidgets = new List<RewardWidget>(rewardWidgetPrefabs.Count);

            foreach (var rewardWidgetPrefab in rewardWidgetPrefabs)
            {
                var widget = Instantiate(rewardWidgetPrefab, rewardWidgetContainer, false);

                widget.Initialize();

                rewardWidgets.Add(widget);
            }

            // The intro starts only once the renderer reports that the dialog has opened.
            Renderer.OnOpened.AddListener(OnOpened);
        }

        protected override void DestroyView()
        {
            base.DestroyView();
            
            // Removes the listener in case the dialog is destroyed while it is still waiting for
            // rewards.
            GlobalContext.GetSignal<RewardsReceivedSignal>().RemoveListener(OnRewardsReceived);
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            currentRewardWidgetIndex = -1;
            
            var context = GetContext<RewardsDialogContext>();

            // A missing context or intro setup leads to the default intro.
            if (context != null && context.IntroSetup != null)
            {
                SetupContextIntro(context.IntroSetup);
            }
            else
            {
                SetupDefaultIntro();
            }

            // The intro stays collapsed until OnOpened scales it up.
            introContainer.localScale = Vector3.zero;

            if (context != null)
            {
                onCloseCallback = context.DialogClosedCallback;
            }

            if (context != null && context.Rewards != null)
            {
                SetupRewards(context.Rewards);
            }
            else
            {
                // The intro keeps running until rewards arrive, because its Hide trigger is fired
                // only from SetupRewards.
                GlobalContext.GetSignal<RewardsReceivedSignal>().AddListener(OnRewardsReceived);
            }
        }

        protected override void OnClose()
        {
            base.OnClose();

            if (intro != null)
            {
                Destroy(intro.gameObject);
            }

            if (outro != null)
            {
                Destroy(outro.gameObject);
            }

            GlobalContext.GetSignal<RewardsReceivedSignal>().RemoveListener(OnRewardsReceived);
            
            // The callback runs after the intro, outro and listener have been cleaned up.
            onCloseCallback.TryInvoke();
        }

        private void SetupContextIntro(RewardIntroSetup setup)
        {
            // find correct intro
            foreach (var entry in conditionIntros)
            {
                // The first entry whose condition type matches wins. If nothing matches, the
                // default intro is used.
                if (entry.ConditionType == setup.RewardConditionType)
                {
                    intro = Instantiate(entry.Intro, introContainer, false);
                    intro.Initialize();
                    intro.Setup(setup);

                    if (entry.Outro != null)
                    {
                        outro = Instantiate(entry.Outro, outroContainer, false);
                        outro.Initialize();
                        outro.Setup(setup);
                        // The outro stays collapsed until every reward has been shown.
                        outroContainer.localScale = Vector3.zero;
                    }

                    return;
                }
            }
            
            // fallback
            SetupDefaultIntro();
        }

        private void SetupDefaultIntro()
        {
            // The default intro gets Initialize but no Setup.
            intro = Instantiate(defaultIntro, introContainer, false);
            intro.Initialize();
        }

        private void OnOpened()
        {
            introContainer.localScale = Vector3.one;
            
            intro.PlayIntro(OnIntroFinished);
        }

        private void OnIntroFinished()
        {
            introContainer.localScale = Vector3.zero;
            
            ShowNextReward();
        }

        private void SetupRewards(Reward rewards)
        {
            // Every widget receives the full reward list and starts inactive. ShowNextReward
            // activates them one at a time.
            foreach (var rewardWidget in rewardWidgets)
            {
                rewardWidget.SetRewards(rewards.Rewards);
                rewardWidget.gameObject.SetActive(false);
            }
            
            // Hiding the intro ends its hide animation through the listener, and that runs
            // OnIntroFinished.
            intro.Hide();
        }

        private void OnRewardsReceived(Reward rewards)
        {
            // The listener is removed first, so only the first dispatched reward set is used.
            GlobalContext.GetSignal<RewardsReceivedSignal>().RemoveListener(OnRewardsReceived);
            
            SetupRewards(rewards);
        }

        /// <summary>
        /// With 2 widgets, the index goes from -1 to 0 to show the first. Its callback moves it to
        /// 1 to show the second, and the next callback makes it 2, which equals the count and leads
        /// to OnAllRewardsShown.
        /// </summary>
        private void ShowNextReward()
        {
            if (currentRewardWidget != null)
            {
                // The previous widget is deactivated before the next one appears.
                currentRewardWidget.gameObject.SetActive(false);
                currentRewardWidget = null;
            }
            
            currentRewardWidgetIndex++;

            if (currentRewardWidgetIndex < rewardWidgets.Count)
            {
                currentRewardWidget = rewardWidgets[currentRewardWidgetIndex];
                
                currentRewardWidget.gameObject.SetActive(true);
                currentRewardWidget.ShowRewards(OnRewardShown);
            }
            else
            {
                OnAllRewardsShown();
            }
        }

        private void OnAllRewardsShown()
        {
            if (outro != null)
            {
                outroContainer.localScale = Vector3.one;
                
                // The outro reuses the intro mechanism. PlayIntro stores OnOutroFinished, and the
                // Hide trigger fired right after leads to the hide state, whose end invokes that
                // callback.
                outro.PlayIntro(OnOutroFinished);

                outro.Hide();
            }
            else
            {
                RequestClose();
            }
        }

        private void OnOutroFinished()
        {
            // Closing here makes OnClose destroy the intro and outro and run the close callback.
            RequestClose();
        }

        private void OnRewardShown()
        {
            ShowNextReward();
        }
    }
}
