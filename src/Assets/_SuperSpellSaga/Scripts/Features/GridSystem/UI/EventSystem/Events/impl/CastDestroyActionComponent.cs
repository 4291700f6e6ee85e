/*
 * Handles destruction events whose source is Cast, keeping the clear component's setup but
 * replacing its steps. The destroy animation plays first, and the sequence waits until the
 * animator leaves the Destroy state. Only then is the slot freed and the visualizer pooled. The
 * inherited visuals container is never shown, so it stays hidden from Awake.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.impl;
using static Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers.GridEntryAnimator;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using UnityUtilities.Animation.AnimationEvents.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Events.impl
{
    public class CastDestroyActionComponent : ClearDestroyActionComponent
    {
        protected override bool IsValidEvent(GridEntryDestroyEventVO eventVo)
        {
            return eventVo.Source == EDestructionSources.Cast;
        }

        protected override void CreateActionSteps(List<IActionStep> container)
        {
            container.Add(new ImmediateActionStep(() => { animator.Destroy(); }));
            container.Add(new WaitForAnimationStateActionStep(animator.EventDispatcher, EAnimatorStateEventTypes.StateLeft,
                States.Destroy));
            // Freeing the slot only in this last step keeps it occupied for the whole destroy
            // animation.
            container.Add(new ImmediateActionStep(() =>
            {
                slotHandler.FreeSlot();
                visualizer.Pool();
            }));
        }
    }
}
