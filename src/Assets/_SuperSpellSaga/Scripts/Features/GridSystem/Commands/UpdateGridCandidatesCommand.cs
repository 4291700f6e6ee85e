/*
 * Marks which entries of the local player's grid are selectable while a spell chain is being
 * previewed. Execute reads the player, grid, input and action models from GlobalContext and asks
 * MatchInputService to fill a candidate set from the preview chain for the current action chain.
 * It then writes a candidate state to every entry's interaction dispatcher. When input is not
 * running, or the preview chain is empty, ResetCandidateStates sets every entry back to None
 * instead.
 */
using System.Collections.Generic;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Commands
{
    public class UpdateGridCandidatesCommand :
        ICommand
    {
        /// <summary>
        /// Created once per command instance and handed to GetCandidates on every run rather than
        /// allocated per call, so its contents between runs depend on how GetCandidates fills it.
        /// </summary>
        private readonly HashSet<IGridEntry> candidatesList;


        public UpdateGridCandidatesCommand()
        {
            candidatesList = new HashSet<IGridEntry>();
        }


        #region -------- ICommand members --------

        public void Execute()
        {
            SuperSpellPlayer player = GlobalContext.GetModel<IPlayerModel>()
                                                   .GetLocalPlayer();
            IGameGrid playerGrid = GlobalContext.GetModel<IGridModel>()
                                                .GetGrid(player);
            // Candidates are only shown while player input is running; otherwise every entry is
            // cleared, so no highlight stays behind after input stops.
            if (GlobalContext.GetModel<IMatchPlayerInputModel>()
                             .IsInputRunning)
            {
                int chainId = (int) GlobalContext.GetModel<IMatchActionModel>()
                                                 .GetCurrentActionChainId(player);
                ISpellChain currentActionSpellChain =
                    GlobalContext.GetModel<IMatchPlayerInputModel>()
                                 .GetPlayerInputState(player)
                                 .GetPreviewSpellChain(chainId);

                // An empty preview chain has nothing to extend from, so it takes the same reset
                // path as stopped input.
                if (currentActionSpellChain.ChainLength > 0)
                {
                    GlobalContext.GetService<MatchInputService>()
                                 .GetCandidates(currentActionSpellChain,
                                                playerGrid,
                                                candidatesList);
                    foreach (IGridEntry gridEntry in playerGrid.GetEntries())
                    {
                        ECandidateStates candidateState = ECandidateStates.None;
                        // Entries already in the preview chain always get None, even if the
                        // candidate set contains them. The rest become Selectable only if
                        // GetCandidates put them in the set.
                        if (!currentActionSpellChain.ContainsEntry(gridEntry))
                        {
                            candidateState = candidatesList.Contains(
                                gridEntry
                            )
                                                 ? ECandidateStates.Selectable
                                                 : ECandidateStates.None;
                        }

                        // Every entry is written on every run, so an entry that was selectable
                        // before but is no longer a candidate goes back to None.
                        gridEntry.Attachment
                                 .InteractionEventDispatcher.SetCandidateState(
                                      candidateState
                                  );
                    }
                }
                else
                {
                    ResetCandidateStates(playerGrid.GetEntries());
                }
            }
            else
            {
                ResetCandidateStates(playerGrid.GetEntries());
            }
        }
        #endregion

        /// <summary>
        /// Sets None on every entry in the given list, with no checks on input or chain state.
        /// </summary>
        private void ResetCandidateStates(
            List<Entries.impl.GridEntry> entries
        )
        {
            foreach (
                Entries.impl.GridEntry gridEntry in
                entries)
            {
                gridEntry.Attachment.InteractionEventDispatcher.SetCandidateState(
                    ECandidateStates.None);
            }
        }
    }
}
