/*
 * Provides the shared visuals for the local player's grid entries of any attachment type. On
 * attachment it tints the selection background, sets up one border renderer per selection frame of
 * the mana type, and subscribes to the dispatcher's invalid-interaction and candidate-state
 * signals. A cast plays at once when its execution turn is the current turn. Otherwise the cast
 * start is staggered across the time left until that turn, according to the entry's position in
 * the spell chain.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Services;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers
{
    public class LocalGridEntryVisualizer<T> :
        AGridEntryVisualizer<T>
        where T : class, IGridEntryAttachment
    {
        [SerializeField]
        private SpriteRenderer selectionBackground;

        [SerializeField]
        private SpriteRenderer[] selectionBorder;

        protected override void SetAttachment(T attachment)
        {
            base.SetAttachment(attachment);

            selectionBackground.color = attachment.ManaType.SelectionBackgroundColor;
            // Renderers beyond the frame count are hidden, and frames beyond the renderer count
            // are ignored. For example, with 4 renderers and 2 frames, renderers 0 and 1 are shown
            // and 2 and 3 are hidden.
            for (int i = 0; i < selectionBorder.Length; i++)
            {
                if (i < attachment.ManaType.selectionBorderFrames.Length)
                {
                    selectionBorder[i].gameObject.SetActive(true);
                    selectionBorder[i].sprite = attachment.ManaType.selectionBorderFrames[i];
                }
                else
                {
                    selectionBorder[i].gameObject.SetActive(false);
                }
            }

            attachment.InteractionEventDispatcher.InvalidInteractionSignal.AddListener(OnInvalidInteraction);
            attachment.InteractionEventDispatcher.CandidateStateUpdatedSignal.AddListener(OnCandiateStateUpdated);
        }

        protected virtual void OnCandiateStateUpdated(ECandidateStates candidateState)
        {
            animator.SetCandidateState(candidateState);
        }

        protected override void OnCast(ISpellChain spellChain, ObscuredInt executionTurn)
        {
            // Stops any shaking before a cast animation starts.
            shaker.StopShaking();
            
            ObscuredInt currentTurn = GlobalContext.GetModel<IMatchStateModel>().CurrentTurn;

            if (currentTurn == executionTurn)
            {
                animator.Cast();
            }
            else
            {
                ObscuredInt endTickOfTurn = GlobalContext.GetService<MatchTurnService>().GetStartTickOfTurn(executionTurn);
                ObscuredInt currentTick = GlobalContext.GetModel<IMatchStateModel>().CurrentTick;
                // Converts the ticks left until that turn into seconds.
                ObscuredFloat timeTillTurnExecution = GlobalContext.GetService<MatchTickService>().GetTickDuration(endTickOfTurn - currentTick);

                // Splits the remaining time evenly across the chain. For example, 3 seconds with a
                // chain length of 3 gives 1 second per entry, so index 0 starts at once and index
                // 2 starts after 2 seconds.
                float castDiration = timeTillTurnExecution / spellChain.ChainLength;
                int castIndex = spellChain.IndexOf(Attachment.GridEntry);
                animator.StartCasting(castDiration * castIndex);
            }
        }

        protected virtual void OnInvalidInteraction()
        {
            shaker.StopShaking();
            animator.TriggerInvalidInteraction();
        }
    }
}
