/*
 * Wraps another selector, lets it fill the result list, then reorders that list so entries run
 * from the highest Y coordinate to the lowest.
 */
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;

using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl
{
	public class TopToBottomOrderGridEntrySelectorDectorator : IGridEntrySelector
	{
		/// <summary>
		/// The wrapped selector that decides which entries are picked.
		/// </summary>
		private readonly IGridEntrySelector selector;

		public TopToBottomOrderGridEntrySelectorDectorator(IGridEntrySelector selector)
		{
			this.selector = selector;
		}

		public void SelectEntries(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<IGridEntry> result)
		{
			selector.SelectEntries(grid, sourceCoordinate, result);

			// Descending by Y: for Y values 1, 3 and 2 the order becomes 3, 2, 1. List.Sort is
			// unstable, so entries sharing a Y may swap.
			result.Sort((a, b) => b.Coordinates.Y - a.Coordinates.Y);
		}
	}
}
