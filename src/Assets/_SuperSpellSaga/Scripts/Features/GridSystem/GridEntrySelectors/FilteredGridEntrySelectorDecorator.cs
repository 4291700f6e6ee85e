/*
 * Runs the wrapped selector, then removes from result each entry the filter rejects, keeping the
 * survivors in their original order.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors {
    using System.Collections.Generic;

    using EntrySelectors.api;

    using GridHelpers;
    using Models.api;
    using Scrolls;

    using Collections.Filtering.api;

    using Tutorial;

    public class FilteredGridEntrySelectorDecorator : IGridEntrySelector {
        private readonly IFilter<IGridEntry> filter;

        private readonly IGridEntrySelector selector;

        public FilteredGridEntrySelectorDecorator(
            IGridEntrySelector selector,
            IFilter<IGridEntry> filter) {
            this.selector = selector;
            this.filter = filter;
        }

        public void SelectEntries(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<IGridEntry> result) {
            this.selector.SelectEntries(grid, sourceCoordinate, result);

            // Apply filter
            for (var i = result.Count - 1; i >= 0; i--) {
                if (!this.filter.Accepts(result[i])) {
                    result.RemoveAt(i);
                }
            }
        }
    }
}
