/*
 * Collects every grid entry whose attachment reports the Token type. It scans the grid's entries
 * in order and appends each match to the caller's list without clearing it, so entries already in
 * the list stay ahead of the new ones.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors
{
	public class TokenGridEntrySelector : IGridEntrySelector
	{
		#region Interface Members

		public void SelectEntries(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<Scrolls.IGridEntry> result)
		{
			foreach (GridEntry entry in grid.GetEntries())
			{
				if (entry.Attachment.Type == EAttachmentTypes.Token)
				{
					result.Add(entry);
				}
			}
		}

		#endregion
	}
}
