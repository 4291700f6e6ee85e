/*
 * Caps the wrapped selector's result at maxAmount by trimming from the end, so the earliest
 * entries are kept. Put behind a shuffling decorator, the kept entries are random ones.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors {
    using EntrySelectors.api;
    using GridHelpers;
    using Models.api;
    using Scrolls;
    using Tutorial;

    public class MaximalAmountGridEntrySelectorDecorator : IGridEntrySelector {
        private readonly IGridEntrySelector selector;

        private readonly ObscuredInt maxAmount;

        public MaximalAmountGridEntrySelectorDecorator(
            IGridEntrySelector selector,
            ObscuredInt maxAmount) {
            this.selector = selector;
            this.maxAmount = maxAmount;
        }

        public void SelectEntries(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<IGridEntry> result) {
            this.selector.SelectEntries(grid, sourceCoordinate, result);
            if (result.Count > this.maxAmount) {
                // Example: 7 entries with maxAmount 3 give itemsToReturn 4, which removes indices
                // 3 to 6. The count covers the whole list, including entries that were present
                // before the call.
                var itemsToReturn = result.Count - this.maxAmount;
                result.RemoveRange(result.Count - itemsToReturn, itemsToReturn);
            }
        }
    }
}
