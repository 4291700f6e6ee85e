/*
 * Gives adjacent coordinate selection whose direction is left to subclasses: CreateCoordinate maps
 * the source and a step index to a coordinate, and AddToSelection appends those the grid accepts.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridHelpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl
{
	public abstract class AAdjacentGridCoordinateSelector : IGridCoordinateSelector
	{
		/// <summary>
		/// The index runs from 1 to Amount, so 1 means the nearest step from the source.
		/// </summary>
		protected abstract GridCoordinateVO CreateCoordinate(GridCoordinateVO sourceCoordinate, int index);

        protected AAdjacentGridCoordinateSelector()
        {
            this.Amount = 1;
        }

        public ObscuredInt Amount { get; set; }

        public void AddToSelection(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<GridCoordinateVO> selection)
		{
			// An Amount of zero or less adds nothing, and the default of 1 yields one step.
			for (int i = 1; i <= this.Amount; i++)
			{
				GridCoordinateVO coordinate = this.CreateCoordinate(sourceCoordinate, i);
				
				// An invalid coordinate is skipped without ending the loop, so later indices are
				// still tried.
				if (grid.IsValidCoordinate(coordinate))
				{
					selection.Add(coordinate);
				}
			}
		}
	}
}
