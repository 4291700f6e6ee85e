/*
 * Drives the map tab: it fills the area map, slots, boss and win-count widgets from the player
 * profile and replays newly received rewards. When rewards are pending, it first shows the map as
 * it was before them, using values saved in PlayerProfileRuntimeState, and switches automatic
 * profile updates off. ShowRewards then queues a matching animator for each reward on the
 * sequencer. OnRewardSequenceFinished saves the current profile as the new baseline and turns
 * updates back on. Click handlers open dialogs, show toasts or collect slot and win-count rewards,
 * pausing automatic updates so the collect animations can show the change.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.RuntimeStates;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Controllers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Map.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Matchmaking;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.PlayerProfile;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.WinCountReward;
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Meta.WinCountReward.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.Extensions;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using Assets.GameToolBox.UnityUtilities.Coroutines.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs
{
    public class MapTabPanelController : AWidgetController<MapTabPanel>, MapTabPanel.IController,
        WinCountRewardWidget.IController
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(MapTabPanelController));

        private PvPGameModeDefinition pvpGameMode;

        [SerializeField]
        private BotGameModeDefinition botGameMode;

        /// <summary>
        /// Searched in list order; the first animator whose AcceptsReward returns true plays a
        /// given reward, so order matters if more than one accepts it.
        /// </summary>
        [SerializeField]
        private List<MapRewardAnimator> rewardAnimators;

        /// <summary>
        /// Called directly on slot click, so particles spawn before the reward sequence that later
        /// counts the currency up.
        /// </summary>
        [SerializeField]
        private InstantMapRewardAnimator instantRewardAnimator;

        /// <summary>
        /// Plays the queued animator coroutines and reports completion through
        /// OnRewardSequenceFinished.
        /// </summary>
        [SerializeField]
        private CoroutineSequencer sequencer;

        private AreaDefinition currentArea;
        private PlayerProfileUpdateNotifier updateNotifier;
        private MapSlotController mapSlotController;

        /// <summary>
        /// Order matters here. The notifier and mapSlotController must exist before
        /// SetupViewContent, which toggles the notifier and calls SetupArea. The finished callback
        /// must be set before any sequence can play.
        /// </summary>
        protected override void RegisterAtWidget(MapTabPanel widget)
        {
            base.RegisterAtWidget(widget);

            mapSlotController = new MapSlotController(widget.AreaMapWidget,
                GlobalContext.GetService<MapProgressService>());

            updateNotifier = new PlayerProfileUpdateNotifier();
            updateNotifier.UpdateEvent += OnPlayerProfileUpdated;

            widget.SetController(this);

            sequencer.SetFinishedCallback(OnRewardSequenceFinished);

            UpdateCharacter();
            GlobalContext.GetSignal<LocalPlayerCharacterUpdatedSignal>().AddListener(OnCharacterUpdated);
            GlobalContext.GetSignal<RewardsReceivedSignal>().AddListener(OnRewardReceived);

            Widget.WinCountWidget.SetController(this);
            // The win-count reward needs 5 points.
            Widget.WinCountWidget.SetRequiredPointCount(5);

            SetupViewContent();
        }

        /// <summary>
        /// Undoes RegisterAtWidget: it stops any running reward sequence, disposes the notifier and
        /// removes both signal listeners.
        /// </summary>
        protected override void UnregisterFromWidget(MapTabPanel widget)
        {
            base.UnregisterFromWidget(widget);

            sequencer.Stop();
            updateNotifier.Dispose();

            widget.SetController(null);

            GlobalContext.GetSignal<LocalPlayerCharacterUpdatedSignal>().RemoveListener(OnCharacterUpdated);
            GlobalContext.GetSignal<RewardsReceivedSignal>().RemoveListener(OnRewardReceived);
        }

        private void SetupViewContent()
        {
            //check if we already have some rewards to show
            if (GlobalContext.GetModel<IRuntimeStateModel>().GetRuntimeState<RewardsRuntimeState>().ReceivedRewards.Count > 0)
            {
                SetupPreviousProgress();
            }
            else
            {
                SetupCurrentProgress();
            }

            Widget.AreaMapWidget.ScrollToActiveStage(0);
        }

        private void SetupCurrentProgress()
        {
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
            UpdateToProfileValues(profile);
            // Enabled only after the first values are applied, so later profile changes refresh
            // the view automatically.
            updateNotifier.EnableAutomaticUpdate(this);
        }

        private void OnPlayerProfileUpdated(PlayerProfileVO profile)
        {
            UpdateToProfileValues(profile);

            Widget.SetCharacter(profile.ActiveCharacter);
        }

        private void UpdateToProfileValues(PlayerProfileVO profile)
        {
            SetupArea(profile.AreaDefinitionId.Value, profile.StageDefinitionId.Value, profile.StagePoints,
                profile.MapSlots);
            Widget.WinCountWidget.SetCurrentPoints(profile.WinCountRewardVictoryCount.Value);

            EWinCountRewardStates state =
                WinCountRewardHelper.GetState(profile.WinCountRewardTimePassed.Value,
                    profile.WinCountRewardVictoryCount.Value);
            Widget.WinCountWidget.SetState(state, true);

            // Shows what is left of 86400 after the time already passed. For example, 86000 passed
            // shows 400.
            Widget.WinCountWidget.SetCooldown(86400 - profile.WinCountRewardTimePassed.Value);

            MapBossWidget bossWidget = Widget.AreaMapWidget.GetBossWidget();
            if (bossWidget != null)
            {
                bossWidget.SetState(profile.IsReadyForAreaBossFight() ? EMapBossStates.Active : EMapBossStates.Locked,
                    true);
            }

            //track player profile for runtime use
            PlayerProfileRuntimeState profileRuntimeState =
                GlobalContext.GetModel<IRuntimeStateModel>().GetRuntimeState<PlayerProfileRuntimeState>();
            // Saves the values shown now. SetupPreviousProgress reads them back to rebuild this
            // view once rewards have changed the profile.
            profileRuntimeState.ApplyValuesFromProfile(profile);
        }

        /// <summary>
        /// Rewards that arrive while the tab is not focused stay in RewardsRuntimeState until
        /// OnTabFocused calls ShowRewards.
        /// </summary>
        private void OnRewardReceived(Reward reward)
        {
            if (Widget.IsFocused)
                ShowRewards();
        }
        
        private void SetupPreviousProgress()
        {
            // Profile changes caused by the pending rewards must not replace the older view before
            // the animations run.
            updateNotifier.DisableAutomaticUpdate(this);

            PlayerProfileVO currentProfile = GlobalContext.GetModel<IGameState>().Profile;
            PlayerProfileRuntimeState runtimeState =
                GlobalContext.GetModel<IRuntimeStateModel>().GetRuntimeState<PlayerProfileRuntimeState>();

            // The capacity is only a size hint; the list can grow past it.
            List<MapSlot> previousMapSlotValues = new List<MapSlot>(Mathf.Min(currentProfile.MapSlots.Count,
                runtimeState.ActiveMapSlots.Count));
            foreach (MapSlot mapSlot in currentProfile.MapSlots)
            {
                if (mapSlot.HasActiveMapReward())
                {
                    if (runtimeState.ActiveMapSlots.Contains(mapSlot.Id))
                    {
                        previousMapSlotValues.Add(mapSlot);
                    }
                    else if (mapSlot.ActiveMapReward.RewardDefinition.ConditionType == EConditionType.NONE)
                    {
                        //is an instant reward which means it was just opened
                        MapSlot futureMapSlot = new MapSlot("futureSlot", mapSlot.MapSlotDefinition);
                        futureMapSlot.ActiveMapReward =
                            new MapReward("futureReward", futureMapSlot, true)
                            {
                                RewardDefinition = mapSlot.ActiveMapReward.RewardDefinition
                            };
                        previousMapSlotValues.Add(futureMapSlot);
                    }
                }
                else if (runtimeState.EmptyMapSlots.Contains(mapSlot.Id))
                {
                    previousMapSlotValues.Add(mapSlot);
                }
            }

            // Area, stage and points come from the saved state, not from the current profile.
            SetupArea(runtimeState.AreaId, runtimeState.StageId, runtimeState.StagePoints, previousMapSlotValues);

            MapBossWidget bossWidget = Widget.AreaMapWidget.GetBossWidget();
            if (bossWidget != null)
            {
                bossWidget.SetState(runtimeState.BossFightAvailable ? EMapBossStates.Active : EMapBossStates.Locked,
                    true);
            }

            EWinCountRewardStates state = WinCountRewardHelper.GetState(runtimeState.WinCountTimePassed, runtimeState.WinCountPoints);
            Widget.WinCountWidget.SetState(state, true);
            // The cooldown still comes from the current profile, while the state and points use
            // the saved values.
            Widget.WinCountWidget.SetCooldown(86400 - GlobalContext.GetModel<IGameState>().Profile.WinCountRewardTimePassed.Value);
            Widget.WinCountWidget.SetCurrentPoints(runtimeState.WinCountPoints);
        }

        private void UpdateCharacter()
        {
            Character character = GlobalContext.GetModel<IGameState>().Profile.ActiveCharacter;

            Widget.SetCharacter(character);
        }

        /// <summary>
        /// Resolves the area definition by id, stores it in currentArea, and passes it and the slot
        /// list to the widget and mapSlotController.
        /// </summary>
        private void SetupArea(int areaId, int stageId, int stagePoints, List<MapSlot> mapSlots)
        {
            MapProgressService mapProgressService = GlobalContext.GetService<MapProgressService>();

            AreaDefinition areaDefinition = mapProgressService.GetAreaDefinition(areaId);

            currentArea = areaDefinition;

            Widget.SetArea(currentArea, stageId, stagePoints);

            mapSlotController.UpdateSlots(areaDefinition, mapSlots);
        }

        private void OnCharacterUpdated()
        {
            UpdateCharacter();
        }

        void MapTabPanel.IController.OnTabFocused()
        {
            ShowRewards();
        }

        /// <summary>
        /// Clears any leftover queue first. When nothing is pending it does nothing, so interaction
        /// and the notifiers keep their current state.
        /// </summary>
        private void ShowRewards()
        {
            sequencer.ClearSequence();

            RewardsRuntimeState rewardsRuntimeState =
                GlobalContext.GetModel<IRuntimeStateModel>().GetRuntimeState<RewardsRuntimeState>();
            if (rewardsRuntimeState.ReceivedRewards.Count > 0)
            {
                // Interaction stays off until OnRewardSequenceFinished turns it back on.
                Widget.InteractionController.SetInteractable(false);
                foreach (Reward receivedReward in rewardsRuntimeState.ReceivedRewards)
                {
                    LOGGER.LogDebug("Show reward {0}", receivedReward.ConditionType);
                    MapRewardAnimator animator =
                        rewardAnimators.Find((MapRewardAnimator anim) => anim.AcceptsReward(receivedReward));
                    // A reward that no animator accepts is skipped but is still cleared below.
                    if (animator != null)
                    {
                        // The reward is set before Play is queued as a delegate, because the
                        // animator reads it only when the sequence reaches it.
                        animator.SetReward(receivedReward);
                        sequencer.AddToSequence(animator.Play);
                    }
                }

                // Clearing before Play means a later focus or reward signal cannot queue the same
                // rewards again.
                rewardsRuntimeState.ReceivedRewards.Clear();
                sequencer.Play();
            }
        }

        private void OnRewardSequenceFinished()
        {
            // Re-syncs after the animations: the current profile becomes the saved baseline. Both
            // notifiers are re-enabled and forced to update, so the view and currency bar jump to
            // the live values.
            sequencer.ClearSequence();

            Widget.InteractionController.SetInteractable(true);

            PlayerProfileVO currentProfile = GlobalContext.GetModel<IGameState>().Profile;
            PlayerProfileRuntimeState rewardsRuntimeState =
                GlobalContext.GetModel<IRuntimeStateModel>().GetRuntimeState<PlayerProfileRuntimeState>();
            rewardsRuntimeState.ApplyValuesFromProfile(currentProfile);

            updateNotifier.EnableAutomaticUpdate(this);
            updateNotifier.ForceUpdate();
            Widget.CurrencyBarController.UpdateNotifier.EnableAutomaticUpdate(this);
            Widget.CurrencyBarController.UpdateNotifier.ForceUpdate();
        }

        void MapTabPanel.IController.OnPlayClicked()
        {
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;

            // The matchmaking dialog opens only when the area boss fight is not ready. Otherwise
            // the boss widget is shown.
            if (profile.IsReadyForAreaBossFight() == false)
            {
                GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<DefaultMatchmakingDialog>();
                return;
            }

            Widget.AreaBossWidget.Show(false);
        }

        void MapTabPanel.IController.OnOptionsClicked()
        {
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<GameOptionsDialog>();
        }

        void MapTabPanel.IController.OnPlayerProfileClicked()
        {
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<PlayerProfileDialog>();
        }

        void MapTabPanel.IController.OnBossClicked()
        {
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;

            // Same readiness check as OnPlayClicked; a locked boss shows a toast instead.
            if (profile.IsReadyForAreaBossFight())
            {
                Widget.AreaBossWidget.Show(false);
            }
            else
            {
                var toast = new ToastVO("label_areaBoss_locked");
                GlobalContext.GetSignal<ShowToastSignal>().Dispatch(toast);
            }
        }

        void MapTabPanel.IController.OnMapSlotClicked(MapSlot mapSlot)
        {
            // Ignores clicks on slots that are null or have no active reward.
            if (mapSlot == null || mapSlot.HasActiveMapReward() == false)
            {
                LOGGER.LogDebug("User clicked on null reward");
                return;
            }

            MapReward slotReward = mapSlot.ActiveMapReward;

            LOGGER.LogDebug("User clicked on Reward: {0} from MapSlot: {1}", () => slotReward.RewardDefinition.Id.ToString(),
                () => slotReward.Owner.Id);

            // Locked rewards only show a toast, whatever their state.
            if (slotReward.IsLocked)
            {
                var toast = new ToastVO("label_stageUnlockReward_locked");
                GlobalContext.GetSignal<ShowToastSignal>().Dispatch(toast);
                return;
            }

            MapReward.ERewardStates rewardState = slotReward.GetState();
            switch (rewardState)
            {
                case MapReward.ERewardStates.Finished:
                    // Pauses both notifiers so the collect animations start from the old values.
                    // OnRewardSequenceFinished enables them again.
                    updateNotifier.DisableAutomaticUpdate(this);
                    Widget.CurrencyBarController.UpdateNotifier.DisableAutomaticUpdate(this);

                    if (slotReward.RewardDefinition.ConditionType == EConditionType.NONE)
                    {
                        LOGGER.LogDebug("Instant reward requested");
                        // Instant rewards spawn particles at the slot now; the count-up happens
                        // when InstantMapRewardAnimator.Play runs in the sequence.
                        instantRewardAnimator.PrepareCollect(slotReward);
                    }
                    else if (slotReward.RewardDefinition.ConditionType == EConditionType.QUEST)
                    {
                        LOGGER.LogDebug("Quest reward requested");
                        RewardsDialogContext dialogContext = new RewardsDialogContext();
                        // The quest intro is built from the first assigned hero.
                        dialogContext.IntroSetup = new QuestIntroSetup(slotReward.AssignedHeroes[0]);
                        GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<RewardsDialog>(dialogContext);
                    }

                    // Dispatched for every finished reward, after any animation or dialog has been
                    // prepared.
                    GlobalContext.GetSignal<CollectMapRewardSignal>().Dispatch(slotReward);

                    MapSlotWidget emptySlotWidget =
                        Widget.AreaMapWidget.GetSlotWidget((int) slotReward.Owner.MapSlotDefinition.Id);
                    // Disabling the slot before Collect stops repeated clicks on a reward that is
                    // already being collected.
                    emptySlotWidget.SetInteractable(false);
                    emptySlotWidget.Collect();
                    break;
                default:
                    // Only quest rewards react when not finished: they open the quest details and
                    // pause just the currency bar updates. Other condition types do nothing.
                    if (slotReward.RewardDefinition.ConditionType == EConditionType.QUEST)
                    {
                        Widget.CurrencyBarController.UpdateNotifier.DisableAutomaticUpdate(this);
                        QuestLogDialogContext dialogContext = new QuestLogDialogContext(slotReward);
                        GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<QuestDetailsDialog>(dialogContext);
                    }
                    
                    break;
            }
        }

        #region RewardWidget

        /// <summary>
        /// Reads the live profile, so the answer follows the current victory count and time passed.
        /// </summary>
        public bool IsRewardCollectable()
        {
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
            EWinCountRewardStates state =
                WinCountRewardHelper.GetState(profile.WinCountRewardTimePassed.Value,
                    profile.WinCountRewardVictoryCount.Value);
            return state == EWinCountRewardStates.Collectable;
        }

        void WinCountRewardWidget.IController.OnCollectReward()
        {
            // Guards against collecting when the state is not Collectable.
            if (!IsRewardCollectable())
                return;

            updateNotifier.DisableAutomaticUpdate(this);
            Widget.CurrencyBarController.UpdateNotifier.DisableAutomaticUpdate(this);

            Widget.WinCountWidget.CollectReward();
            // Resets the cooldown to the full 86400 right after collecting.
            Widget.WinCountWidget.SetCooldown(86400);
            GlobalContext.GetSignal<CollectWinCountRewardSignal>().Dispatch();
        }

        #endregion
    }
}
