/*
 * Stores a fixed width-by-height grid of T in a flat row-major list, plus a second list of the
 * non-null entries currently placed, so counts, membership and full/empty checks never scan the
 * cells. ReplaceEntry, RemoveEntry and Clear keep both lists in step. SwapEntries only moves
 * cells, and the entry list stays valid because the same items remain on the grid. Coordinate
 * lookups go through GetEntryIndex, which yields -1 outside the grid. GetEntry and ReplaceEntry
 * treat -1 as "no cell", while the other indexing methods expect in-range input.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models
{
	public class GenericGrid<T> 
	{
		/// <summary>
		/// Row-major cells, one per coordinate. They are created as default(T), so every index from
		/// 0 to size-1 exists before any entry is placed.
		/// </summary>
		private readonly List<T> cells;
		/// <summary>
		/// Non-null entries in the order they were placed. GetEntries returns this same list, so a
		/// caller that changes it changes the grid's bookkeeping.
		/// </summary>
		private readonly List<T> entryList;
		private readonly int width;
		private readonly int height;
		private readonly int size;
		
		public GenericGrid(int width, int height)
		{
			this.width = width;
			this.height = height;
			this.size = this.width * this.height;

			this.cells = new List<T>(size);
			this.entryList = new List<T>(size);

			for (int i = 0; i < size; i++)
			{
				this.cells.Add(default(T));
			}
		}

		public int Width => this.width;

		public int Height => this.height;

		public int Size => this.size;

		/// <summary>
		/// True once the number of tracked entries reaches width*height, e.g. 12 entries on a 4x3
		/// grid.
		/// </summary>
		public bool IsFull => GetEntryCount() == this.size;

		public bool IsEmpty => GetEntryCount() == 0;

		public bool IsValidCoordinate(int x, int y)
		{
			return x >= 0 && y >= 0 && x < this.width && y < this.height;
		}

        public bool IsValidCoordinate(GridCoordinateVO coordinate)
        {
            return IsValidCoordinate(coordinate.X, coordinate.Y);
        }

		public int GetEntryCount()
		{
			return this.entryList.Count;
		}

		public bool HasEntry(T entry)
		{
			return this.entryList.Contains(entry);
		}

		public T GetEntry(int x, int y)
		{
			var index = GetEntryIndex(x, y);
			return IsValidIndex(index) ? this.cells[index] : default(T);
		}

		/// <summary>
		/// Returns the previous occupant, or default when the coordinates are outside the grid. It
		/// first drops that occupant from the entry list and then registers the new one; passing
		/// null just empties the cell.
		/// </summary>
		public T ReplaceEntry(GridCoordinateVO coordinates, T entry)
		{
			var index = GetEntryIndex(coordinates);

			if (IsValidIndex(index))
			{
				var oldEntry = this.cells[index];

				if (oldEntry != null)
				{
					this.entryList.Remove(oldEntry);
				}

				this.cells[index] = entry;

				if (entry != null)
				{
					this.entryList.Add(entry);
				}

				return oldEntry;
			}

			return default(T);
		}

		/// <summary>
		/// Both coordinates must lie inside the grid, because an index of -1 would be used directly
		/// on the cell list.
		/// </summary>
		public void SwapEntries(GridCoordinateVO coordsA, GridCoordinateVO coordsB)
		{
			var indexA = GetEntryIndex(coordsA);
			var indexB = GetEntryIndex(coordsB);

			var entryA = this.cells[indexA];
			var entryB = this.cells[indexB];

			this.cells[indexA] = entryB;
			this.cells[indexB] = entryA;
		}

		/// <summary>
		/// Same precondition as SwapEntries: the coordinates must be in range.
		/// </summary>
		public T RemoveEntry(GridCoordinateVO coordinates)
		{
			var index = GetEntryIndex(coordinates);
			var oldEntry = this.cells[index];

			this.cells[index] = default(T);

			if (oldEntry != null)
			{
				this.entryList.Remove(oldEntry);
			}

			return oldEntry;
		}

		public T GetEntry(GridCoordinateVO coordinates)
		{
			return GetEntry(coordinates.X, coordinates.Y);
		}

		public List<T> GetEntries()
		{
			return this.entryList;
		}

		/// <summary>
		/// columnIndex must be within 0..width-1; the scan stops at the first empty cell.
		/// </summary>
		public bool IsColumnFull(int columnIndex)
		{
			for (int rowIndex = 0; rowIndex < height; rowIndex++)
			{
				var index = GetEntryIndex(columnIndex, rowIndex);
				var entry = this.cells[index];

				if (entry == null)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Scans the half-open index range of the row, e.g. width 5, row 2 covers indices 10 to 14.
		/// </summary>
		public bool IsRowFull(int rowIndex)
		{
			var start = GetRowStartIndex(rowIndex);
			var end = GetRowEndIndex(rowIndex);

			for (int i = start; i < end; i++)
			{
				var entry = this.cells[i];

				if (entry == null)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Refills container with the row's cells that cast to U, left to right, skipping empty
		/// cells and cells of another type.
		/// </summary>
		public void GetRow<U>(int rowIndex, List<U> container) where U : class
		{
			var start = GetRowStartIndex(rowIndex);
			var end = GetRowEndIndex(rowIndex);

			container.Clear();

			for (int i = start; i < end; i++)
			{
				var entry = this.cells[i] as U;

				if (entry != null)
				{
					container.Add(entry);
				}
			}
		}

		/// <summary>
		/// When a list is given, it receives the entries before they are dropped.
		/// </summary>
		public void Clear(List<T> clearedEntries = null)
		{
			if (clearedEntries != null)
			{
				clearedEntries.Clear();
				clearedEntries.AddRange(this.entryList);
			}

			this.entryList.Clear();

			for (int i = 0; i < this.cells.Count; i++)
			{
				this.cells[i] = default(T);
			}

			this.entryList.Clear();
		}

		private int GetRowStartIndex(int rowIndex)
		{
			var start = GetEntryIndex(0, rowIndex);
			return start;
		}

		private int GetRowEndIndex(int rowIndex)
		{
			var start = GetRowStartIndex(rowIndex);
			var end = start + Width;

			return end;
		}


		private int GetEntryIndex(GridCoordinateVO coordinates)
		{
			return GetEntryIndex(coordinates.X, coordinates.Y);
		}

		/// <summary>
		/// Receives grid coordinates and returns an index, which should be used for
		/// cell lookups.
		/// </summary>
		private int GetEntryIndex(int x, int y)
		{
			if (x < 0 || x >= width || y < 0 || y >= height)
			{
				return -1;
			}

			// e.g. width 6 and (2,3) give 3*6+2 = 20.
			return y * width + x;
		}

		private bool IsValidIndex(int index)
		{
			return index >= 0 && index < size;
		}
	}
}
