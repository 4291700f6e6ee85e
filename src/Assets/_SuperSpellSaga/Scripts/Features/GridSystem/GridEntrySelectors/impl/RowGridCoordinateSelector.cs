/*
 * Adds each coordinate of the source's row, x from 0 to Width - 1 with Y kept: a width-3 grid from
 * (5,2) gives (0,2), (1,2), (2,2).
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl {
    using System.Collections.Generic;
    using GridHelpers;
    using Models.api;
    using Tutorial;

    public class RowGridCoordinateSelector : IGridCoordinateSelector {
        public RowGridCoordinateSelector() {
        }

        public void AddToSelection(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<GridCoordinateVO> selection) {
            for (var x = 0; x < grid.Width; x++) {
                selection.Add(new GridCoordinateVO(x, sourceCoordinate.Y));
            }
        }
    }
}
