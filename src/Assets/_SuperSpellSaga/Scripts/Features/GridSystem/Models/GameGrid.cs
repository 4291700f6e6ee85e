/*
 * A game grid bound to an owning player. The grid logic lives in the generic grid base, and each
 * IGameGrid member here is an explicit implementation that forwards to the base member of the same
 * name. Callers holding an IGameGrid therefore reach the same state as callers using the base
 * class directly. TokenEntryAttachment reads Owner through an entry's grid to learn which player
 * holds a token.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models
{
	public class GameGrid : GenericGrid<GridEntry>, IGameGrid
	{
		public GameGrid(SuperSpellPlayer owner, int width, int height)
		    : base(width, height)
		{
		    this.Owner = owner;
	    }

		#region Properties

		public SuperSpellPlayer Owner { get; private set; }
		
	    int IGameGrid.Width => this.Width;
	    int IGameGrid.Height => this.Height;
	    int IGameGrid.Size => this.Size;

	    bool IGameGrid.IsFull => this.IsFull;

	    bool IGameGrid.IsEmpty => this.IsEmpty;

	    #endregion

	    #region Members

	    int IGameGrid.GetEntryCount()
	    {
		    return this.GetEntryCount();
	    }

	    GridEntry IGameGrid.GetEntry(GridCoordinateVO coordinates)
	    {
		    return this.GetEntry(coordinates);
	    }

	    GridEntry IGameGrid.GetEntry(int x, int y)
	    {
		    return this.GetEntry(x, y);
	    }

	    List<GridEntry> IGameGrid.GetEntries()
	    {
		    return this.GetEntries();
	    }

	    bool IGameGrid.IsColumnFull(int columnIndex)
	    {
		    return this.IsColumnFull(columnIndex);
	    }

	    bool IGameGrid.IsValidCoordinate(GridCoordinateVO coordinate)
	    {
		    return this.IsValidCoordinate(coordinate);
	    }

	    bool IGameGrid.IsValidCoordinate(int x, int y)
	    {
		    return this.IsValidCoordinate(x, y);
	    }

	    #endregion
	}
}
