/*
 * Animates grid entries spawned as part of a wave, dropping in from above the grid. Each entry
 * waits for a spawn time taken from the grid visualizer and books its target slot. It then
 * dispatches AddedGridEntryVisualSignal and starts the Spawn animation and the moving flag.
 * Finally it moves down to its cell at a fixed speed, reports reaching position and clears the
 * flag.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views;
using static Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers.GridEntryAnimator;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Components;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Events.impl
{
    public class WaveSpawnActionComponent : AEntryActionComponent<GridEntrySpawnEventVO>
    {
        [SerializeField] private ATransformMover mover;
        [SerializeField] private float moveSpeed = 1f;
        
        protected override bool IsValidEvent(GridEntrySpawnEventVO eventVo)
        {
            return eventVo.Source == ESpawnSources.Wave;
        }

        protected override void CreateActionSteps(List<IActionStep> container)
        {
            var targetPosition = visualizer.GridVisualizer.GetLocalPosition(eventVo.Coordinates);
            // The drop starts one row above the grid's full height. For example, a grid of height
            // 6 with a vertical scale of 1.5 starts 10.5 units above the target.
            var height = (gridEntry.Grid.Height + 1) * gridVisualizer.VerticalScale;
            var startPosition = new Vector3(targetPosition.x, targetPosition.y + height,
                targetPosition.z);
            visualizer.transform.transform.position = startPosition;

            // The spawn time is claimed while the steps are built, and the first step waits until
            // that time stamp is reached.
            var nextSpawnTime = visualizer.GridVisualizer.OccupyNextSpawnTime();
            container.Add(new WaitForTimeStampActionStep(nextSpawnTime));
            container.Add(new BookSlotActionStep(gridEntry.Grid.Owner, eventVo.Coordinates, slotHandler));
            
            container.Add(new ImmediateActionStep(() =>
            {
                GlobalContext.GetSignal<AddedGridEntryVisualSignal>().Dispatch(gridEntry);
                animator.Spawn();
                animator.SetIsMoving(true);
            }));
            // The move uses the same start point computed above, so its length is exactly the
            // height offset.
            container.Add(MoveActionStep.CreateWithSpeed(mover, visualizer.transform, startPosition, targetPosition,
                moveSpeed));
            container.Add(new ImmediateActionStep(() =>
            {
                gridEntry.Attachment.InteractionEventDispatcher.OnEntryReachedPosition();
                animator.SetIsMoving(false);
            }));
        }

        public override void CancelExecution()
        {
            base.CancelExecution();
            // Cancelling clears the moving flag, which would otherwise stay set if the move never
            // finishes.
            animator.SetIsMoving(false);
        }
    }
}
