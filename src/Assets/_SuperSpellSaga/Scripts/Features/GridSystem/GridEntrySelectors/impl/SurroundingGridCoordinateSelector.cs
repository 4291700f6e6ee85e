/*
 * Adds the cells around the source: the orthogonal ones from the adjacent selector first, then the
 * diagonals in their own order. Both selectors are created once in the constructor and reused on
 * every call.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl {
    using System.Collections.Generic;
    using GridHelpers;
    using Models.api;
    using Tutorial;

    public class SurroundingGridCoordinateSelector : IGridCoordinateSelector {
        private readonly AdjacentGridCoordinateSelector adjacentSelector;

        private readonly DiagonalAdjacentGridCoordinateSelector diagonalAdjacentSelector;

        public SurroundingGridCoordinateSelector() {
            this.adjacentSelector = new AdjacentGridCoordinateSelector();
            this.diagonalAdjacentSelector = new DiagonalAdjacentGridCoordinateSelector();
        }

        public void AddToSelection(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<GridCoordinateVO> selection) {
            this.adjacentSelector.AddToSelection(grid, sourceCoordinate, selection);
            // Only this diagonal step checks IsValidCoordinate here; bounds on the orthogonal part
            // depend on the adjacent selector's children.
            this.diagonalAdjacentSelector.AddToSelection(grid, sourceCoordinate, selection);
        }
    }
}
