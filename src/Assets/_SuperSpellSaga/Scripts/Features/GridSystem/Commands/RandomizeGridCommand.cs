/*
 * Shuffles the contents of a given set of cells on one player's grid, using the randomizer
 * IMatchRandomizeModel supplies for that player. Coordinates are drawn one by one, and each draw
 * is swapped with the previous one. Every entry that lands in a new cell is notified with an
 * Effect move event.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using GameUtilities.Common.impl;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Commands
{
    public class RandomizeGridCommand : ICommand<SuperSpellPlayer,IEnumerable<GridCoordinateVO>>
    {
        #region Fields

        private readonly GridModel model;

        #endregion Fields

        #region Constructors

        public RandomizeGridCommand(GridModel model)
        {
            this.model = model;
        }

        #endregion Constructors

        #region Methods

        public void Execute(SuperSpellPlayer player, IEnumerable<GridCoordinateVO> coordinatesToRandomize)
        {
            // The sequence is copied into a list so it can be counted and handed to the
            // randomizer.
            List<GridCoordinateVO> coordinates = new List<GridCoordinateVO>(coordinatesToRandomize);

            // An empty set returns here. With a single coordinate, the loop below does not run and
            // nothing moves.
            if(coordinates.Count <=0)return;

            GameGrid grid = model.Grids[player];

            IMatchRandomizeModel matchRandomizeModel = GlobalContext.GetModel<IMatchRandomizeModel>();

            Randomizer<GridCoordinateVO> randomizer = matchRandomizeModel.GetRandomizer(player).CreateRandomizer(coordinates);

            GridCoordinateVO currentCoordinate = randomizer.GetRandomAndRemove();

            // Swapping each draw with the previous one rotates contents along the draw order.
            // Drawing A, B, C holding a, b, c gives A=b, B=a, then B=c, C=a, ending with A=b, B=c,
            // C=a.
            while (randomizer.ItemCount > 0)
            {
                GridCoordinateVO randomCoordinate = randomizer.GetRandomAndRemove();
                grid.SwapEntries(currentCoordinate, randomCoordinate);
                // Cells may be empty, so either side of the swap can be null and is skipped. Each
                // event records the cell the entry came from and the one it now occupies.
                GridEntry currentEntry = grid.GetEntry(currentCoordinate);
                if (currentEntry != null)
                {
                    currentEntry.UpdateCoordinate(new GridEntryMoveEventVO(EMoveSources.Effect, randomCoordinate, currentCoordinate));
                }

                GridEntry randomEntry = grid.GetEntry(randomCoordinate);
                if (randomEntry != null)
                {
                    randomEntry.UpdateCoordinate(new GridEntryMoveEventVO(EMoveSources.Effect, currentCoordinate, randomCoordinate));
                }

                currentCoordinate = randomCoordinate;
            }
        }

        #endregion Methods
    }
}
