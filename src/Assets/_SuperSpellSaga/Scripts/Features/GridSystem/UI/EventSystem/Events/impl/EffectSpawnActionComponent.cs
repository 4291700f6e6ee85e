/*
 * Animates a grid entry spawned by an effect, and is the base for Cast and ActiveSpell spawns. The
 * visualizer is first placed at its grid cell, then a slot is booked for the coordinates. Next,
 * the spawn visual chosen for the entry by the projector's Spawner registry travels from the
 * spawner's anchor to the cell. A final step starts the Spawn animation, reports the entry as in
 * position and dispatches AddedGridEntryVisualSignal.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views;
using static Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers.GridEntryAnimator;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Services;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Events.impl
{
    public class EffectSpawnActionComponent : AEntryActionComponent<GridEntrySpawnEventVO>
    {
        protected override bool IsValidEvent(GridEntrySpawnEventVO eventVo)
        {
            return eventVo.Source == ESpawnSources.Effect;
        }

        protected virtual Vector3 GetStartPosition()
        {
            var matchArenaService = GlobalContext.GetService<MatchArenaService>();
            return matchArenaService.GetCharacterProjector(eventVo.Spawner).EntrySpawnAnchor.GetAnchorPosition();
        }

        protected override void CreateActionSteps(List<IActionStep> container)
        {
            var startCoordinates = visualizer.GridVisualizer.GetLocalPosition(eventVo.Coordinates);
            // Placement happens while the steps are built, before any of them run, so the entry
            // already sits at its cell while the booking step waits.
            visualizer.transform.localPosition = startCoordinates;

            var anchorPosition = GetStartPosition();
            var endPosition = visualizer.GridVisualizer.TransformToWorldPosition(startCoordinates);
            // The end point takes the anchor's depth, so the travel changes only x and y. For
            // example, an anchor at z 2 and a cell at z 0 give an end z of 2.
            endPosition.z = anchorPosition.z;
            // Booking comes before the travel step, so the visual does not start until the slot is
            // held.
            container.Add(new BookSlotActionStep(gridEntry.Grid.Owner, eventVo.Coordinates, slotHandler));
            
            var entrySpawnVisualizer = GlobalContext.GetModel<IGridModel>().GridProjector.Spawner.Get(gridEntry);
            container.Add(
                new EnumeratorActionStep(entrySpawnVisualizer.Visualize(gridEntry, anchorPosition, endPosition)));
            
            container.Add(new ImmediateActionStep(() =>
            {
                animator.Spawn();
                gridEntry.Attachment.InteractionEventDispatcher.OnEntryReachedPosition();
                GlobalContext.GetSignal<AddedGridEntryVisualSignal>().Dispatch(gridEntry);
            }));
        }
    }
}
