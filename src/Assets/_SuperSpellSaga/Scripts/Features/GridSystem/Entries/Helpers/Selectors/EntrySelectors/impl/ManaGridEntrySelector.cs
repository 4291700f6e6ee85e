/*
 * Adds each grid entry whose attachment type is Mana to result and ignores the source coordinate.
 * Entries of other attachment types are skipped, and result is appended to, not cleared.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl {
    using System.Collections.Generic;
    using GridSystem.GridEntrySelectors.EntrySelectors.api;
    using GridSystem.Models.api;
    using GridSystem.Scrolls;
    using GridSystem.Scrolls.Helpers;
    using Tutorial;

    public class ManaGridEntrySelector : IGridEntrySelector {
        public ManaGridEntrySelector() {
        }

        public void SelectEntries(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<IGridEntry> result) {
            // Use foreach for speed
            foreach (var entry in grid.GetEntries()) {
                if (entry.Attachment.Type == EAttachmentTypes.Mana) {
                    result.Add(entry);
                }
            }
        }
    }
}
