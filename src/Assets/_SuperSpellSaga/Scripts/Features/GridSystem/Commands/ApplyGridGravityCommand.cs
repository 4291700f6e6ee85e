/*
 * Drops grid entries downward until no entry on any player's grid has an empty cell directly below
 * it. Each player's grid in GridModel is handled in turn. Entries in that player's current spell
 * chain, read from IMatchPlayerInputModel, are held in place. Each move swaps the entry into the
 * cell below and then notifies the entry through UpdateCoordinate with a Gravity move event.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine.Profiling;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Commands
{
    public class ApplyGridGravityCommand : ICommand
    {
        #region Fields

        private readonly GridModel model;

        private CustomSampler sampler;

        #endregion Fields

        #region Constructors

        public ApplyGridGravityCommand(GridModel model)
        {
            this.model = model;

            sampler = CustomSampler.Create("Apply Gravity");
        }

        #endregion Constructors

        public void Execute()
        {
            GlobalContext.GetService<MatchLogger>().Log("Applying Gravity");
            IMatchPlayerInputModel inputModel = GlobalContext.GetModel<IMatchPlayerInputModel>();
            foreach (var gridKV in model.Grids)
            {
                bool entriesMoved;
                // Repeats full passes over the grid until a pass moves nothing, so an entry that
                // has to fall several rows settles even if one pass moves it only one step.
                do
                {
                    GameGrid grid = gridKV.Value;
                    var IPlayerInputState = inputModel.GetPlayerInputState(gridKV.Key);
                    entriesMoved = false;
                    var spellChain = IPlayerInputState.CurrentSpellChain;
                    foreach (var gridEntry in grid.GetEntries())
                    {
                        // Entries in the player's current spell chain are skipped and keep their
                        // coordinates.
                        if (spellChain.ContainsEntry(gridEntry))
                        {
                            continue;
                        }
                        GridCoordinateVO bottomCoordinate = new GridCoordinateVO(gridEntry.Coordinates.X, gridEntry.Coordinates.Y - 1);
                        // Y=0 is the bottom row. Only an entry above it can fall, and only when
                        // GetEntry returns null for the cell directly below.
                        if (gridEntry.Coordinates.Y > 0 && grid.GetEntry(bottomCoordinate) == null)
                        {
                            // oldCoordinate is captured before the swap and update so the move
                            // event reports where the entry came from; the grid is swapped first
                            // so the entry is notified after its cell has changed.
                            GridCoordinateVO oldCoordinate = gridEntry.Coordinates;
                            GlobalContext.GetService<MatchLogger>().Log(gridEntry.Coordinates + " -> " + bottomCoordinate);
                            grid.SwapEntries(gridEntry.Coordinates, bottomCoordinate);
                            gridEntry.UpdateCoordinate(new GridEntryMoveEventVO(EMoveSources.Gravity, oldCoordinate, bottomCoordinate));
                            entriesMoved = true;
                        }
                    }
                } while(entriesMoved);
            }
        }
    }
}
