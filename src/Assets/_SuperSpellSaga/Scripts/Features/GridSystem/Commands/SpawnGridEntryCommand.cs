/*
 * Places a new entry on the spawn VO owner's grid. A full grid, or an occupied cell when
 * overriding is not allowed, dispatches GridEntrySpawnDeniedSignal and stops. Otherwise the target
 * cell comes from the VO's optional X and Y, with GridService filling any missing axis. Any
 * occupant is sent to DestroyGridEntrySignal, and a new GridEntry is placed, announced, spawned
 * and followed by UpdateGridsSignal.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Commands
{
    public class SpawnGridEntryCommand : ICommand<GridEntrySpawnVO>
    {
        #region Fields

        private static readonly Galbezo.Scripts.Logger.IGalbezoLogger LOGGER = Galbezo.Scripts.Logger.LogManager.GetLogger(typeof(SpawnGridEntryCommand));

        private readonly GridModel model;

        #endregion Fields

        #region Constructors

        public SpawnGridEntryCommand(GridModel model)
        {
            this.model = model;
        }

        #endregion Constructors

        #region Methods

        public void Execute(GridEntrySpawnVO spawnVo)
        {
            GameGrid grid = model.Grids[spawnVo.Owner];
            if (grid.IsFull)
            {
                GlobalContext.GetSignal<GridEntrySpawnDeniedSignal>().Dispatch(spawnVo);
                return;
            }

            GridService gridService = GlobalContext.GetService<GridService>();

            

            // This default target is used as is when the VO gives neither coordinate; its fields
            // are overwritten below when it gives one or both.
            GridCoordinateVO coordinate = gridService.FindSpawnCoordinate(grid);
 
            // With X only, Y becomes the empty row GridService finds in that column, so
            // CoordinateX=2 with no CoordinateY targets column 2 at the row GetEmptyRowInColumn
            // returns. With Y only, X becomes the empty column found in that row.
            if (spawnVo.CoordinateX != null)
            {
                coordinate.X = (int)spawnVo.CoordinateX;
                if (spawnVo.CoordinateY != null)
                {
                    coordinate.Y = (int)spawnVo.CoordinateY;
                }
                else
                {
                    coordinate.Y = (int)gridService.GetEmptyRowInColumn(grid, (int)spawnVo.CoordinateX);
                }
            }
            else if (spawnVo.CoordinateY != null)
            {
                coordinate.Y = (int)spawnVo.CoordinateY;
                coordinate.X = (int)gridService.GetEmptyColumnInRow(grid, (int)spawnVo.CoordinateY);
            }

            // A supplied or computed coordinate outside the grid falls back to the default spawn
            // coordinate.
            if (!grid.IsValidCoordinate(coordinate))
            {
               coordinate = gridService.FindSpawnCoordinate(grid);
            }

            // destroy grid entry if we are allowed to override it
            GridEntry existingEntry = grid.GetEntry(coordinate);
            if (existingEntry != null)
            {
                // The occupant is destroyed through the signal with an Effect source, the spawner
                // and the new attachment's mana type. The new entry then replaces it in the same
                // cell.
                if (spawnVo.EntryOverrideAllowed)
                {
                    GlobalContext.GetSignal<DestroyGridEntrySignal>()
                        .Dispatch(existingEntry
                            ,new GridEntryDestroyEventVO(
                                Helpers.EDestructionSources.Effect,
                                spawnVo.Spawner,
                                spawnVo.Attachment.ManaType));
                }
                else
                {
                    LOGGER.LogWarning("Entry already exists at coordinate {0}", coordinate);
                    GlobalContext.GetSignal<GridEntrySpawnDeniedSignal>().Dispatch(spawnVo);
                    return;
                }
            }

            // create a grid entry and set it at given coordinate
            int nextId = GlobalContext.GetService<GridEntryService>().GenerateEntryId();
            // The ID comes from GridEntryService and the creation tick from the current match
            // tick. Both are set before the entry is placed.
            GridEntry entry = new GridEntry(nextId, grid, spawnVo.Attachment);
            entry.SetCreationTick(GlobalContext.GetModel<IMatchStateModel>().CurrentTick);

            GlobalContext.GetService<MatchLogger>().Log("Spawn grid entry: {0}",coordinate);
            // The entry is in the grid before GridEntrySpawnedSignal and Spawn run, so listeners
            // find it at its coordinate. UpdateGridsSignal comes last.
            grid.ReplaceEntry(coordinate, entry);
            GlobalContext.GetSignal<GridEntrySpawnedSignal>().Dispatch(spawnVo.Owner, entry);
            entry.Spawn(new GridEntrySpawnEventVO(spawnVo.Source, spawnVo.Spawner, coordinate));
            GlobalContext.GetSignal<UpdateGridsSignal>().Dispatch();
        }

        #endregion Methods
    }
}
