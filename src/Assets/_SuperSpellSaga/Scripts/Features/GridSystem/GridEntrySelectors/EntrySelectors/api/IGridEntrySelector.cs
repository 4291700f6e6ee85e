using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api
{
    /// <summary>
    /// Picks entries of a grid, seen from a source coordinate.
    /// </summary>
    public interface IGridEntrySelector
    {
        /// <summary>
        /// Adds the selected entries to <paramref name="result"/>.
        /// </summary>
        void SelectEntries(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<IGridEntry> result);
    }
}
