/*
 * Wraps another entry selector: it lets the wrapped selector fill the result list, then reorders
 * that list so entries with higher Id values come first.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl
{
	public class CreateOrderGridEntrySelectorDecorator : IGridEntrySelector
	{
		private readonly IGridEntrySelector selector;

		public CreateOrderGridEntrySelectorDecorator(IGridEntrySelector selector)
		{
			this.selector = selector;
		}

		public void SelectEntries(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<IGridEntry> result)
		{
			this.selector.SelectEntries(grid, sourceCoordinate, result);
			// This sorts the whole list, including any entries it held before the call, in
			// descending Id order, so Ids 3 and 7 end up as 7, then 3.
			result.Sort((a, b) => (int)b.Id - (int)a.Id);
		}
	}
}
