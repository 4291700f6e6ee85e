/*
 * Grows the wrapped selector's entries into connected groups. Each seed is kept, and any entry
 * reachable from it through left, above, right and underneath neighbours that share its mana type
 * id is added to result. Seeds go onto a pooled work stack. Each pop moves an entry to a pooled
 * visited list and to result, then queues matching neighbours that are neither waiting nor
 * visited. Both pooled lists go back to the pool at the end.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl {
    using System.Collections.Generic;

    using GameToolBox.GameUtilities.Pooling.impl;

    using GridSystem.GridEntrySelectors.EntrySelectors.api;
    using GridSystem.GridEntrySelectors.impl;
    using GridSystem.GridHelpers;
    using GridSystem.Models.api;
    using GridSystem.Scrolls;

    using Tutorial;

    public class ConnectedEntriesGridEntrySelectorDecorator : IGridEntrySelector {
        private readonly IGridEntrySelector selector;

        public ConnectedEntriesGridEntrySelectorDecorator(IGridEntrySelector selector) {
            this.selector = selector;
        }

        public void SelectEntries(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<IGridEntry> result) {
            // Optimization
            var processedAndCheckedEntries = ListPool<IGridEntry>.Get();
            var processedButUncheckedEntries = ListPool<IGridEntry>.Get();

            // Get initial entries
            this.selector.SelectEntries(grid, sourceCoordinate, processedButUncheckedEntries);

            // Entries leave from the end of the list, so the walk is depth-first and result holds
            // entries in pop order. Example: a Fire seed at (2,2) next to Fire at (1,2) and Water
            // at (3,2) adds (2,2), then (1,2) and the Fire cells joined to it; (3,2) is never
            // added.
            while (processedButUncheckedEntries.Count > 0) {
                var processedEntry = processedButUncheckedEntries[processedButUncheckedEntries.Count - 1];
                processedButUncheckedEntries.RemoveAt(processedButUncheckedEntries.Count - 1);

                // Seeds reach result without any mana check; only neighbours are compared against
                // the entry they were reached from.
                processedAndCheckedEntries.Add(processedEntry);
                result.Add(processedEntry);

                // Check adjacent entries
                IGridCoordinateSelector adjacentSelector = new AdjacentGridCoordinateSelector();
                var coordinateResult = ListPool<GridCoordinateVO>.Get();
                adjacentSelector.AddToSelection(grid, processedEntry.Coordinates, coordinateResult);
                foreach (var coordinate in coordinateResult) {
                    var entry = grid.GetEntry(coordinate);
                    // Checking both lists keeps an entry from being queued twice, which also stops
                    // the walk from cycling between neighbours.
                    if (entry != null &&
                        entry.Attachment.ManaType.Id == processedEntry.Attachment.ManaType.Id &&
                        !processedButUncheckedEntries.Contains(entry) &&
                        !processedAndCheckedEntries.Contains(entry)) {
                        // Add this entry to be checked in the future, if it wasn't already processed, checked or to be checked
                        processedButUncheckedEntries.Add(entry);
                    }
                }

                ListPool<GridCoordinateVO>.Pool(coordinateResult);
            }

            ListPool<IGridEntry>.Pool(processedAndCheckedEntries);
            ListPool<IGridEntry>.Pool(processedButUncheckedEntries);
        }
    }
}
