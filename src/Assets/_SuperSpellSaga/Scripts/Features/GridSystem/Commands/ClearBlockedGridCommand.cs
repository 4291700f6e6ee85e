/*
 * Counts, per player, consecutive executions that find the player's grid blocked. A grid is
 * blocked when it is full and GridService.HasMatchCount with count 1 reports no match. Blocked
 * grids are cleared once the count reaches 2, and a grid that is not blocked has its counter
 * removed. Clearing removes and destroys every non-token entry, then reports the removed entries
 * through BlockedGridClearedSignal.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using ClassExtensions.Extensions;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Commands
{
    public class ClearBlockedGridCommand : ICommand
    {
        #region Fields

        private readonly GridModel gridModel;

        #endregion Fields

        #region Constructors

        public ClearBlockedGridCommand(GridModel gridModel)
        {
            this.gridModel = gridModel;
        }

        #endregion Constructors

        #region Methods

        public void Execute()
        {
            foreach (KeyValuePair<SuperSpellPlayer, GameGrid> gridKV in gridModel.Grids)
            {
                if (IsBlocked(gridKV.Value))
                {
                    ObscuredInt current = gridModel.GridBlockedTurnCounter.GetOrAdd(gridKV.Key);
                    // At 2 or more the clear runs, and below that the counter goes up by one. A
                    // counter starting at 0 reaches 2 after two blocked executions, so the clear
                    // runs on the third.
                    if (current >= 2)
                    {
                        // ClearBlockedGrid re-checks and clears every blocked grid, not only this
                        // player's. Counters are left as they are and get removed on a later
                        // execution once the grid is no longer blocked.
                        ClearBlockedGrid();
                    }
                    else
                    {
                        gridModel.GridBlockedTurnCounter[gridKV.Key] = current + 1;
                    }
                }
                else
                {
                    gridModel.GridBlockedTurnCounter.Remove(gridKV.Key);
                }
            }
        }

        private void ClearBlockedGrid()
        {
            foreach (KeyValuePair<SuperSpellPlayer, GameGrid> gridKV in gridModel.Grids)
            {
                if (gridKV.Value.IsFull && IsBlocked(gridKV.Value))
                {
                    GridEntryDestroyEventVO clearGridEvent = new GridEntryDestroyEventVO(EDestructionSources.Clear, gridKV.Key, null);
                    List<IGridEntry> clearedEntries = new List<IGridEntry>();
                    // Loops over a pooled copy because RemoveEntry changes the grid's entries
                    // during the loop; the copy goes back to the pool after the loop.
                    var entries = ListPool<GridEntry>.GetCopy(gridKV.Value.GetEntries());
                    foreach (GridEntry entry in entries)
                    {
                        // Token attachments survive the clear. Every other entry is taken out of
                        // the grid before Destroy is called with the shared Clear event.
                        if (entry.Attachment.Type != EAttachmentTypes.Token)
                        {
                            gridKV.Value.RemoveEntry(entry.Coordinates);
                            clearedEntries.Add(entry);
                            entry.Destroy(clearGridEvent);
                        }
                    }
                    ListPool<GridEntry>.Pool(entries);
                    GlobalContext.GetSignal<BlockedGridClearedSignal>().Dispatch(new BlockedGridClearVO(gridKV.Key, clearedEntries));
                }
            }
        }

        /// <summary>
        /// A grid that is not full is never blocked.
        /// </summary>
        private static bool IsBlocked(IGameGrid grid)
        {
            if (!grid.IsFull)
            {
                return false;
            }

            GridService gridService = GlobalContext.GetService<GridService>();
            bool hasMatch = gridService.HasMatchCount(grid, 1);
            return !hasMatch;
        }

        #endregion Methods
    }
}
