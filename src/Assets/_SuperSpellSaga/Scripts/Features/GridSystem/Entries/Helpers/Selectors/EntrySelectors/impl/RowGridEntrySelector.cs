/*
 * Adds the entries of the row y fixed at construction, scanning x from 0 to Width - 1, so result
 * gets them in increasing x. The source coordinate is ignored.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl {
    using System.Collections.Generic;
    using CodeStage.AntiCheat.ObscuredTypes;
    using GridSystem.GridEntrySelectors.EntrySelectors.api;
    using GridSystem.Models.api;
    using GridSystem.Scrolls;
    using Tutorial;

    public class RowGridEntrySelector : IGridEntrySelector {
        private readonly ObscuredInt y;

        public RowGridEntrySelector(ObscuredInt y) {
            this.y = y;
        }

        public void SelectEntries(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<IGridEntry> result) {
            // Add all entries in row
            for (var x = 0; x < grid.Width; x++) {
                var entry = grid.GetEntry(x, this.y);
                // Empty cells return null and are skipped: a width-5 row with one empty cell adds
                // 4 entries.
                if (entry != null) {
                    result.Add(entry);
                }
            }
        }
    }
}
