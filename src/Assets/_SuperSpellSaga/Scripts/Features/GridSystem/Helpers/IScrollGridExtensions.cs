/*
 * Lazily yields each grid entry's attachment that is of type T, in the grid's entry order. Entries
 * whose attachment is of another type, or is null, are skipped.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers
{
	public static class IScrollGridExtensions
	{
		public static IEnumerable<T> GetSpecificAttachments<T>(this IGameGrid grid) where T : class, IGridEntryAttachment
		{
			foreach (IGridEntry entry in grid.GetEntries())
			{
				T specificEntry = entry.Attachment as T;
				if (specificEntry != null)
				{
					yield return specificEntry;
				}
			}
		}
	}
}
