/*
 * Collects every grid entry whose attachment reports the Spell type. It scans the grid's entries
 * in their returned order and appends each match to the caller's list. The list is never cleared
 * here, so anything already in it stays in front.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl
{
	public class SpellGridEntrySelector : IGridEntrySelector
	{
		#region Interface Members

		public void SelectEntries(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<Scrolls.IGridEntry> result)
		{
			foreach (GridEntry entry in grid.GetEntries())
			{
				if (entry.Attachment.Type == EAttachmentTypes.Spell)
				{
					result.Add(entry);
				}
			}
		}

		#endregion
	}
}
