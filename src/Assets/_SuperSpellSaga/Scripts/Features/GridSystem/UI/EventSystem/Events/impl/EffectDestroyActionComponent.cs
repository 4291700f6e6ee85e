/*
 * Animates a grid entry destroyed by an effect. A destruction visual, picked by the event's mana
 * type, travels from a player's anchor to the entry; the entry then plays its destroy animation
 * and is pooled. CreateActionSteps builds the steps in this order: the travel enumerator; an
 * immediate step that frees the slot, shows the visuals container and starts Destroy; a wait until
 * the animator enters Hidden; and a final step that hides the container and pools the visualizer.
 * Subclasses move the start point by overriding GetStartPosition.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.impl;
using static Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers.GridEntryAnimator;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Services;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Animation.AnimationEvents.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Events.impl
{
    public class EffectDestroyActionComponent : AEntryActionComponent<GridEntryDestroyEventVO>
    {
        [SerializeField] private GameObject visualsContainer;
        
        protected override void Awake()
        {
            base.Awake();
            visualsContainer.SetActive(false);
        }

        protected override bool IsValidEvent(GridEntryDestroyEventVO eventVo)
        {
            return eventVo.Source == EDestructionSources.Effect;
        }

        protected override void CreateActionSteps(List<IActionStep> container)
        {
            var effectsRegistry = GlobalContext.GetModel<IGridModel>().GridProjector.Destroyer;
            var destructionVisualizer = effectsRegistry.Get(eventVo.ManaType);

            var startPosition = GetStartPosition();
            // The end point is the visualizer's world position at the moment the steps are built,
            // not when the travel starts.
            var endPosition = visualizer.transform.position;
            // The last argument is true when the grid's owner is not the local player, and it is
            // passed to PerformMove as is.
            container.Add(new EnumeratorActionStep(destructionVisualizer.PerformMove(startPosition, endPosition,
                !gridEntry.Grid.Owner.IsLocalPlayer)));
            
             container.Add(new ImmediateActionStep(() =>
             {
                 slotHandler.FreeSlot();
                 visualsContainer.SetActive(true);
                 animator.Destroy();
             }));
             // Unlike the clear sequence, this waits for the Hidden state to be entered rather
             // than for Destroy to be left.
             container.Add(new WaitForAnimationStateActionStep(animator.EventDispatcher,
                 EAnimatorStateEventTypes.StateEntered,
                 States.Hidden));
            container.Add(new ImmediateActionStep(() =>
            {
                visualsContainer.SetActive(false);
                visualizer.Pool();
            }));
        }

        /// <summary>
        /// The default start point is the source player's entry spawn anchor.
        /// </summary>
        protected virtual Vector3 GetStartPosition()
        {
            var matchArenaService = GlobalContext.GetService<MatchArenaService>();
            return matchArenaService.GetCharacterProjector(eventVo.SourcePlayer).EntrySpawnAnchor.GetAnchorPosition();
        }
        
        public override void CancelExecution()
        {
            base.CancelExecution();
            visualsContainer.SetActive(false);
        }
    }
}
