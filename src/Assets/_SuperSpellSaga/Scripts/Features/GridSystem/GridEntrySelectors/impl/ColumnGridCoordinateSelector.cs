/*
 * Adds each coordinate of the source's column, y from 0 to Height - 1 with X kept: a height-3 grid
 * from (2,5) gives (2,0), (2,1), (2,2).
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl {
    using System.Collections.Generic;
    using GridHelpers;
    using Models.api;
    using Tutorial;

    public class ColumnGridCoordinateSelector : IGridCoordinateSelector {
        public ColumnGridCoordinateSelector() {
        }

        public void AddToSelection(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<GridCoordinateVO> selection) {
            for (var y = 0; y < grid.Height; y++) {
                selection.Add(new GridCoordinateVO(sourceCoordinate.X, y));
            }
        }
    }
}
