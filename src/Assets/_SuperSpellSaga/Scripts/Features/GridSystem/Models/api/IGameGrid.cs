/*
 * Declares read-only access to a player's grid: dimensions and fill state, entries fetched singly
 * by a coordinate value or by x and y, or all as a list, and checks for valid coordinates and full
 * columns.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api
{
	/// <summary>
	/// A player's grid of entries, addressed by coordinates.
	/// </summary>
	public interface IGameGrid
	{
		SuperSpellPlayer Owner { get; }

		int Width { get; }

		int Height { get; }

		int Size { get; }

		bool IsFull { get; }

		bool IsEmpty { get; }

		int GetEntryCount();

		GridEntry GetEntry(GridCoordinateVO coordinates);

		GridEntry GetEntry(int x, int y);

		List<GridEntry> GetEntries();

		bool IsColumnFull(int columnIndex);

		bool IsValidCoordinate(GridCoordinateVO coordinate);

		bool IsValidCoordinate(int x, int y);
	}
}
