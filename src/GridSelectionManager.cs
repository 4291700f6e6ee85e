/*
 * Turns touch input on the local player's grid into player actions. A press on an entry deselects
 * it if it is already chained, or selects it if it can be added. Otherwise it tries to fill a
 * one-cell gap, or marks the whole gesture invalid. Releasing dispatches a lock-in action and ends
 * input, and a double press opens a spell or token details dialog. The manager never edits the
 * real chain: it copies the current preview chain into its own reusable chain for checks and only
 * dispatches RegisterPlayerActionSignal, leaving the state change to the command bound to that
 * signal.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.TokenDetails;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

public class GridSelectionManager : MonoBehaviour
{
    private SuperSpellPlayer localPlayer;
    private IGameGrid grid;
    /// <summary>
    /// Scratch copy of the preview chain, overwritten on every press so checks do not allocate a
    /// new chain.
    /// </summary>
    private SpellChain inputSpellChain;
    /// <summary>
    /// Set when a gesture begins on an entry that cannot be used. Further presses are ignored until
    /// UserActionUp clears it.
    /// </summary>
    private bool startedWithInvalidEntry;
    /// <summary>
    /// Reusable neighbour buffer, pre-sized to the grid's Size.
    /// </summary>
    private List<IGridEntry> gridEntryList;

    /// <summary>
    /// Caches the local player, its grid and the buffers once. Input methods called before Start
    /// would find these fields null.
    /// </summary>
    private void Start()
    {
        localPlayer = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
        grid = GlobalContext.GetModel<IGridModel>().GetGrid(localPlayer);
        inputSpellChain = new SpellChain(localPlayer);
        gridEntryList = new List<IGridEntry>(GlobalContext.GetModel<IGridModel>().GetGrid(localPlayer).Size);
    }

    public void UserActionUp()
    {
        // Cleared even when input is not allowed, so the next gesture always starts fresh.
        startedWithInvalidEntry = false;

        if (GlobalContext.GetModel<IMatchPlayerInputModel>().InputAllowed == true)
        {
            // Actions carry the next turn in which they can execute rather than running
            // immediately.
            var actionExecutionTurn = GlobalContext.GetService<MatchActionService>().GetNextPossibleExecutionTurn();
            IAction action = new LockInSelectionAction(localPlayer, actionExecutionTurn);
            GlobalContext.GetSignal<RegisterPlayerActionSignal>().Dispatch(action);
            GlobalContext.GetSignal<PlayerGridInputFinishedSignal>().Dispatch();
        }
    }

    public void UserActionDown(GridCoordinateVO coordinate)
    {
        // After an invalid start, every press in that gesture is dropped until release.
        if (startedWithInvalidEntry == true)
        {
            return;
        }

        if (GlobalContext.GetModel<IMatchPlayerInputModel>().InputAllowed == true)
        {
            var entry = grid.GetEntry(coordinate);
            if (entry != null)
            {
                if (entry.IsOnGrid == true)
                {
                    // The start signal is dispatched only while IsInputRunning is false.
                    if (GlobalContext.GetModel<IMatchPlayerInputModel>().IsInputRunning == false)
                    {
                        GlobalContext.GetSignal<PlayerGridInputStartedSignal>().Dispatch();
                    }

                    var actionExecutionTurn = GlobalContext.GetService<MatchActionService>().GetNextPossibleExecutionTurn();
                    var previewSpellChain = GlobalContext.GetService<MatchInputService>().GetCurrentPreviewSpellChain(localPlayer);
                    // Works on a snapshot of the preview chain, so PredictSelection can add
                    // tentative entries and remove them again without affecting the preview.
                    previewSpellChain.GetCopy(inputSpellChain);
                    // Checks run in order: an entry already in the chain is deselected, an addable
                    // one is selected, a non-empty chain tries gap prediction, and an empty chain
                    // rejects the gesture.
                    if (inputSpellChain.ContainsEntry(entry) == true)
                    {
                        IAction action = new DeselectEntryAction(localPlayer, actionExecutionTurn, entry.Id);
                        GlobalContext.GetSignal<RegisterPlayerActionSignal>().Dispatch(action);
                    }
                    else if (GlobalContext.GetService<MatchInputService>().CanEntryBeAddedToSpellChain(inputSpellChain, entry) == true)
                    {
                        IAction action = new SelectEntryAction(localPlayer, actionExecutionTurn, entry.Id);
                        GlobalContext.GetSignal<RegisterPlayerActionSignal>().Dispatch(action);
                    }
                    else if (previewSpellChain.ChainLength > 0)
                    {
                        PredictSelection(entry);
                    }
                    else
                    {
                        // Only this case flags the whole gesture as invalid. A failed prediction
                        // merely signals an invalid interaction on the entry.
                        entry.Attachment.InteractionEventDispatcher.OnInvalidInteraction();
                        startedWithInvalidEntry = true;

                        GlobalContext.GetSignal<InvalidCastStartSignal>().Dispatch(coordinate);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lets a press skip one cell. If the pressed entry is at distance 2 from the chain's last
    /// entry, it looks for an unused neighbour of the pressed entry that bridges the gap. When the
    /// chain with the bridge and the pressed entry added passes IsSpellChainValid, it dispatches
    /// both selections.
    /// </summary>
    private void PredictSelection(IGridEntry entry)
    {
        if (inputSpellChain.ChainLength == 0 || inputSpellChain.ContainsEntry(entry) == true)
        {
            entry.Attachment.InteractionEventDispatcher.OnInvalidInteraction();
            return;
        }

        var distanceToLast = entry.Coordinates.DistanceTo(inputSpellChain.Last.Coordinates);
        // Any distance other than exactly 2 from the last entry is rejected before neighbours are
        // searched.
        if (distanceToLast != 2)
        {
            entry.Attachment.InteractionEventDispatcher.OnInvalidInteraction();
            return;
        }

        gridEntryList.Clear();
        // Neighbours come from AdjacentGridCoordinateSelector, and the IsAdjacent check below
        // filters them again.
        IGridEntrySelector selector = new GridEntrySelector(new AdjacentGridCoordinateSelector());
        selector.SelectEntries(entry.Grid, entry.Coordinates, gridEntryList);

        foreach (var candidateEntry in gridEntryList)
        {
            if (inputSpellChain.ContainsEntry(candidateEntry) == true)
            {
                continue;
            }

            if (entry.Coordinates.IsAdjacent(candidateEntry.Coordinates) == false)
            {
                continue;
            }

            // The bridge goes in before the pressed entry, the same order in which the two select
            // actions are dispatched, so the validity check sees the final order.
            inputSpellChain.Entries.Add(candidateEntry);
            inputSpellChain.Entries.Add(entry);
            if (GlobalContext.GetService<MatchInputService>().IsSpellChainValid(inputSpellChain, false) == true)
            {
                var actionExecutionTurn = GlobalContext.GetService<MatchActionService>().GetNextPossibleExecutionTurn();
                GlobalContext.GetSignal<RegisterPlayerActionSignal>().Dispatch(new SelectEntryAction(localPlayer, actionExecutionTurn, candidateEntry.Id));
                GlobalContext.GetSignal<RegisterPlayerActionSignal>().Dispatch(new SelectEntryAction(localPlayer, actionExecutionTurn, entry.Id));
                // The first valid bridge wins, and the remaining candidates are not tried.
                return;
            }
            else
            {
                // Rolls back the tentative pair so the next candidate is tested against the
                // unmodified copy. Remove drops these exact entries, because neither was in the
                // chain before they were added.
                inputSpellChain.Entries.Remove(candidateEntry);
                inputSpellChain.Entries.Remove(entry);
            }
        }

        // Reached only when no neighbour produced a valid chain.
        entry.Attachment.InteractionEventDispatcher.OnInvalidInteraction();
    }

    /// <summary>
    /// Opens a details dialog for a spell or token attachment, and does nothing for other
    /// attachment types or empty coordinates. It ignores InputAllowed and the invalid-gesture flag.
    /// </summary>
    public void UserActionDoubleDown(GridCoordinateVO coordinate)
    {
        var entry = grid.GetEntry(coordinate);
        if (entry == null)
        {
            return;
        }

        if (entry.Attachment.Type == EAttachmentTypes.Spell)
        {
            ISpellCard spellCard = ((SpellEntryAttachment)entry.Attachment).Spell;
            var context = SpellDetailsDialogContext.CreateFromSpellDefinition(spellCard.SpellDefinition, spellCard.Level);
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<SpellDetailsDialog>(context);
        }
        else if (entry.Attachment.Type == EAttachmentTypes.Token)
        {
            TokenDefinition definition = ((TokenEntryAttachment)entry.Attachment).Definition;
            // The token dialog is built with a fixed 1 as its second argument, where the spell
            // path passes the card's level.
            TokenDetailsDialogContext context = new TokenDetailsDialogContext(definition, 1);
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<TokenDetailsDialog>(context);
        }
    }
}
