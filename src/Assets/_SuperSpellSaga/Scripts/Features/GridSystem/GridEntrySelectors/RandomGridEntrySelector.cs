/*
 * Appends every grid entry in an order drawn from the grid owner's match randomizer and ignores
 * the source coordinate.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors {
    using System.Collections.Generic;

    using GameUtilities.Common.impl;
    using GameUtilities.Communication.Registries.impl;

    using MatchArena.Models;

    using EntrySelectors.api;

    using GridHelpers;
    using Models.api;
    using Scrolls;

    using Tutorial;

    public class RandomGridEntrySelector : IGridEntrySelector {
        public RandomGridEntrySelector() {
        }

        public void SelectEntries(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<IGridEntry> result) {
            // CreateRandomizer is handed all grid entries. The loop below runs while ItemCount is
            // above zero, so it relies on GetRandomAndRemove lowering that count on each call.
            var randomizer
                = GlobalContext.GetModel<IMatchRandomizeModel>()
                    .GetRandomizer(grid.Owner)
                    .CreateRandomizer(grid.GetEntries());

            // Add all items randomly
            while (randomizer.ItemCount > 0) {
                result.Add(randomizer.GetRandomAndRemove());
            }
        }
    }
}
