/*
 * Plays the destroy sequence for grid entries removed with source Clear, and serves as the base
 * for Cast and Timeout destruction. Its steps free the slot at once, show an extra visuals
 * container and start Destroy. They then wait until the animator leaves the Destroy state, and
 * finally hide the container and pool the visualizer.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.impl;
using static Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers.GridEntryAnimator;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using UnityEngine;
using UnityUtilities.Animation.AnimationEvents.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Events.impl
{
    public class ClearDestroyActionComponent : AEntryActionComponent<GridEntryDestroyEventVO>
    {
        [SerializeField] private GameObject visualsContainer;
        
        protected override void Awake()
        {
            base.Awake();
            // The container starts hidden, so it appears only while a destroy sequence is running.
            visualsContainer.SetActive(false);
        }

        protected override bool IsValidEvent(GridEntryDestroyEventVO eventVo)
        {
            return eventVo.Source == EDestructionSources.Clear;
        }

        protected override void CreateActionSteps(List<IActionStep> container)
        {
            container.Add(new ImmediateActionStep(() =>
            {
                // The slot is freed before the animation, so it is already open to bookings while
                // this entry is still playing Destroy.
                slotHandler.FreeSlot();
                visualsContainer.SetActive(true);
                animator.Destroy();
            }));
            container.Add(new WaitForAnimationStateActionStep(animator.EventDispatcher,
                EAnimatorStateEventTypes.StateLeft,
                States.Destroy));
            container.Add(new ImmediateActionStep(() =>
            {
                visualsContainer.SetActive(false);
                visualizer.Pool();
            }));
        }

        public override void CancelExecution()
        {
            // Without this, a sequence cancelled before its last step would leave the container
            // visible.
            base.CancelExecution();
            visualsContainer.SetActive(false);
        }
    }
}
