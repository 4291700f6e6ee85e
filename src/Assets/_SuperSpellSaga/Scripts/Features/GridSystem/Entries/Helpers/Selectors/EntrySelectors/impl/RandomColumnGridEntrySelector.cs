/*
 * Picks one column with the grid owner's match randomizer and adds each entry whose X equals it,
 * ignoring the source coordinate. The pick comes from the owner's randomizer rather than a local
 * one, which ties it to that owner's random sequence.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl {
    using System.Collections.Generic;

    using CodeStage.AntiCheat.ObscuredTypes;

    using GameUtilities.Communication.Registries.impl;

    using GridSystem.GridEntrySelectors.EntrySelectors.api;
    using GridSystem.Models.api;
    using GridSystem.Scrolls;

    using MatchArena.Models;

    using Tutorial;

    public class RandomColumnGridEntrySelector : IGridEntrySelector {
        public RandomColumnGridEntrySelector() {
        }

        public void SelectEntries(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<IGridEntry> result) {
            var randomizer = GlobalContext.GetModel<IMatchRandomizeModel>().GetRandomizer(grid.Owner);

            // Each call draws from the owner's randomizer again, so two calls may pick different
            // columns.
            var column = randomizer.Range(0, grid.Width);

            // Use foreach for speed
            foreach (var entry in grid.GetEntries()) {
                if (entry.Coordinates.X == column) {
                    result.Add(entry);
                }
            }
        }
    }
}
