/*
 * Plays the map-tab reward sequence after a match. It compares the PlayerProfileRuntimeState
 * snapshot (state before the match) with the live profile (state after). Each step is a
 * sub-animation coroutine that runs to completion before the next: the win-count charge, the
 * currency pickup, stage-point fill, then at most one of area unlock, stage unlock or boss unlock,
 * and finally the newly revealed map slots. Steps whose old and new values match are skipped.
 */
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.RuntimeStates;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.WinCountReward;
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Registries = GameUtilities.Communication.Registries;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations
{
    public class MatchMapRewardAnimator : MapRewardAnimator
    {
        [SerializeField] private MapTabPanel mapPanel;
        [SerializeField] private MatchCurrencyRewardAnimation currencyRewardAnimation;
        [SerializeField] private StagePointRewardAnimation stagePointRewardAnimation;
        [SerializeField] private AreaUnlockAnimation areaUnlockAnimation;
        [SerializeField] private StageUnlockAnimation stageUnlockAnimation;
        [SerializeField] private WinCountRewardAnimation winCountRewardAnimation;
        [SerializeField] private BossFightUnlockAnimation bossUnlockAnimation;
        [SerializeField] private MapSlotUnlockAnimation mapSlotUnlockAnimation;

        public override EConditionType ConditionType
        {
            get { return EConditionType.MATCH_REWARD; }
        }

        public override IEnumerator Play()
        {
            var oldState = Registries.impl.GlobalContext.GetModel<IRuntimeStateModel>().GetRuntimeState<PlayerProfileRuntimeState>();
            var newState = Registries.impl.GlobalContext.GetModel<IGameState>().Profile;
            var matchType = RewardDetails.MatchType.Get(reward);

            // A fixed one-second pause before anything moves.
            yield return new WaitForSeconds(1f);

            Vector2 sourcePosition;

            // Boss matches take their particle source from the boss marker; other matches take it
            // from the previous stage.
            if (matchType == EMatchTypes.BossMatch)
            {
                mapPanel.AreaMapWidget.ScrollToBossStage(0f);
                sourcePosition = mapPanel.AreaMapWidget.GetBossPosition();
            }
            else
            {
                mapPanel.AreaMapWidget.ScrollToStage(oldState.StageId, 0f);
                sourcePosition = mapPanel.AreaMapWidget.GetStagePosition(oldState.StageId);
            }

            // Runs for both match types, so after a boss match the view ends on the old stage
            // while sourcePosition still points at the boss.
            mapPanel.AreaMapWidget.ScrollToStage(oldState.StageId, 0f);

            // All three must hold: old win points below 5, the profile's time-passed value at
            // least 86400, and a victory count higher than before. Example: old 2 and new 3 plays;
            // old 5 skips.
            if (oldState.WinCountPoints < 5
                && newState.WinCountRewardTimePassed.Value >= 86400
                && oldState.WinCountPoints < newState.WinCountRewardVictoryCount.Value)
            {
                var newWinCountState = WinCountRewardHelper.GetState(newState.WinCountRewardTimePassed.Value,
                    newState.WinCountRewardVictoryCount.Value);
                var winCountEnumerator = winCountRewardAnimation.Play(sourcePosition,
                    newState.WinCountRewardVictoryCount.Value,
                    newWinCountState == EWinCountRewardStates.Collectable);
                yield return StartCoroutine(winCountEnumerator);
            }

            var softCurrency = reward.GetRewardAmount(ERewardType.SOFT_CURRENCY);
            var hardCurrency = reward.GetRewardAmount(ERewardType.HARD_CURRENCY);

            // Skips the pickup when neither currency was rewarded.
            if (softCurrency + hardCurrency > 0)
            {
                var currencyRewardEnumerator =
                    currencyRewardAnimation.Play(sourcePosition, softCurrency, hardCurrency);
                yield return StartCoroutine(currencyRewardEnumerator);
            }

            // Stage ids are compared rather than points, because points reset when the player
            // moves to another stage.
            var newStageUnlocked = oldState.StageId != newState.StageDefinitionId.Value;
            
            if (newStageUnlocked || oldState.StagePoints != newState.StagePoints)
            {
                var stage = Registries.impl.GlobalContext.GetService<MapProgressService>().GetStageDefinition(oldState.AreaId,
                    oldState.StageId);
                // Filling happens only if the old stage was not already full.
                if (oldState.StagePoints < stage.Points)
                {
                    var newPointAmount = newState.StagePoints;
                    
                    if (newStageUnlocked)
                    {
                        // When the stage changed, the profile's points belong to the new stage, so
                        // the old stage fills to its requirement instead. Example: requirement 10,
                        // old 8, profile now 1 on the next stage gives a fill from 8 to 10.
                        newPointAmount = stage.Points;
                    }
                    
                    var stagePointRewardEnumerator = stagePointRewardAnimation.Play(
                        oldState.StageId,
                        oldState.StagePoints,
                        newPointAmount);
                    yield return StartCoroutine(stagePointRewardEnumerator);
                }
            }

            // These branches exclude each other: an area change takes priority over a stage
            // change, which takes priority over a boss unlock.
            if (oldState.AreaId != newState.AreaDefinitionId.Value)
            {
                var areaUnlockEnumerator = areaUnlockAnimation.Play(
                    oldState.AreaId,
                    newState.AreaDefinitionId.Value,
                    newState.StageDefinitionId.Value,
                    newState.StagePoints,
                    newState.MapSlots);
                yield return StartCoroutine(areaUnlockEnumerator);
            }
            else if (newStageUnlocked)
            {
                var stageUnlockEnumerator = stageUnlockAnimation.Play(oldState.StageId, newState.StageDefinitionId.Value);
                yield return StartCoroutine(stageUnlockEnumerator);
            }
            else if (!oldState.BossFightAvailable && newState.IsReadyForAreaBossFight())
            {
                yield return StartCoroutine(bossUnlockAnimation.Play());
            }

            var newMapSlots = new List<MapSlot>(newState.MapSlots.Count);
            
            foreach (var mapSlot in newState.MapSlots)
            {
                // A slot counts as new if it now holds an active reward and was not active before,
                // or is empty and was not empty before. So a slot going from empty to active is
                // revealed again.
                if (mapSlot.HasActiveMapReward() 
                    ? !oldState.ActiveMapSlots.Contains(mapSlot.Id) 
                    : !oldState.EmptyMapSlots.Contains(mapSlot.Id))
                {
                    newMapSlots.Add(mapSlot);
                }
            }

            if (newMapSlots.Count > 0)
            {
                var mapSlotUnlockEnumerator = mapSlotUnlockAnimation.Play(newMapSlots);
                yield return StartCoroutine(mapSlotUnlockEnumerator);
            }
        }
    }
}
