/*
 * Animates a grid entry falling to a new coordinate when moved by gravity. It books the target
 * slot and turns the animator's moving flag on. It then moves the visualizer at a fixed speed from
 * its current local position to the new cell. Finally it clears the flag and reports the entry as
 * in position.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityUtilities.Components;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Events.impl
{
    public class GravityMoveActionComponent : AEntryActionComponent<GridEntryMoveEventVO>
    {
        [SerializeField] private ATransformMover mover;
        [SerializeField] private ObscuredFloat moveSpeed = 1f;
        
        protected override bool IsValidEvent(GridEntryMoveEventVO eventVo)
        {
            return eventVo.Source == EMoveSources.Gravity;
        }

        protected override void InitializeExecution()
        {
            base.InitializeExecution();
            // One serialized mover serves this component, so it is pointed at the current
            // visualizer each time execution starts.
            mover.TargetTransform = visualizer.transform;
        }

        protected override void CreateActionSteps(List<IActionStep> container)
        {
            container.Add(new BookSlotActionStep(gridEntry.Grid.Owner, eventVo.NewCoordinate, slotHandler));
            
            container.Add(new ImmediateActionStep(() => { animator.SetIsMoving(true); }));
            var localPosition = gridVisualizer.GetLocalPosition(eventVo.NewCoordinate);
            // The start is the visualizer's local position when the steps are built, and the
            // duration follows from moveSpeed. For example, a 2-unit drop at speed 1 takes 2
            // seconds.
            container.Add(MoveActionStep.CreateWithSpeed(mover, visualizer.transform, visualizer.transform.localPosition,
                localPosition, moveSpeed));
            container.Add(new ImmediateActionStep(() =>
            {
                animator.SetIsMoving(false);
                gridEntry.Attachment.InteractionEventDispatcher.OnEntryReachedPosition();
            }));
        }

        public override void CancelExecution()
        {
            base.CancelExecution();
            // On top of the base cancellation, this also calls FreeSlot on the slot handler for
            // the target booked by the first step.
            slotHandler.FreeSlot();
        }
    }
}
