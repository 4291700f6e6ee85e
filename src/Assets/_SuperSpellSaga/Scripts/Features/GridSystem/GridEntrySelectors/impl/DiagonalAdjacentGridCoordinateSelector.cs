/*
 * Adds up to four diagonal neighbours of the source in the order top-left, top-right,
 * bottom-right, bottom-left, with top meaning Y + 1. Each candidate is checked with
 * IsValidCoordinate, so corners off the grid are dropped.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl

{
    using System.Collections.Generic;
    using GridHelpers;
    using Models.api;
    using Tutorial;

    public class DiagonalAdjacentGridCoordinateSelector : IGridCoordinateSelector
    {
        public DiagonalAdjacentGridCoordinateSelector()
        {
        }

        public void AddToSelection(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<GridCoordinateVO> selection)
        {
            // Each candidate is built and checked on its own, so a corner cell keeps only the
            // diagonals IsValidCoordinate accepts. The row and column selectors, by contrast, add
            // coordinates without any check.
            var topLeft = new GridCoordinateVO(
                sourceCoordinate.X - 1,
                sourceCoordinate.Y + 1);
            if (grid.IsValidCoordinate(topLeft))
            {
                selection.Add(topLeft);
            }

            var topRight = new GridCoordinateVO(
                sourceCoordinate.X + 1,
                sourceCoordinate.Y + 1);
            if (grid.IsValidCoordinate(topRight))
            {
                selection.Add(topRight);
            }

            var bottomRight = new GridCoordinateVO(
                sourceCoordinate.X + 1,
                sourceCoordinate.Y - 1);
            if (grid.IsValidCoordinate(bottomRight))
            {
                selection.Add(bottomRight);
            }

            var bottomLeft = new GridCoordinateVO(
                sourceCoordinate.X - 1,
                sourceCoordinate.Y - 1);
            if (grid.IsValidCoordinate(bottomLeft))
            {
                selection.Add(bottomLeft);
            }
        }
    }
}
