/*
 * Turns a coordinate selector into an entry selector. The coordinates it picks are gathered in a
 * pooled list and looked up on the grid, and the non-null entries are appended to result in
 * coordinate order.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors {
    using System.Collections.Generic;
    using EntrySelectors.api;
    using GameToolBox.GameUtilities.Pooling.impl;
    using GridHelpers;
    using Models.api;
    using Scrolls;
    using Tutorial;

    public class GridEntrySelector : IGridEntrySelector {
        private readonly IGridCoordinateSelector selector;

        public GridEntrySelector(IGridCoordinateSelector selector) {
            this.selector = selector;
        }

        public void SelectEntries(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<IGridEntry> result) {
            var coordinateResult = ListPool<GridCoordinateVO>.Get();

            this.selector.AddToSelection(grid, sourceCoordinate, coordinateResult);

            foreach (var coordinate in coordinateResult) {
                var entry = grid.GetEntry(coordinate);
                // Coordinates with no entry are skipped, and a coordinate picked twice yields its
                // entry twice.
                if (entry != null) {
                    result.Add(entry);
                }
            }

            // The pooled list goes back only after the lookup loop; result keeps no reference to
            // it.
            ListPool<GridCoordinateVO>.Pool(coordinateResult);
        }
    }
}
