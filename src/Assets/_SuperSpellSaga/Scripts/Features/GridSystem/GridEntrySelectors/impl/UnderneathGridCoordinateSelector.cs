/*
 * Maps index to the cell that many steps down the Y axis in the same column: from (3,2), index 1
 * gives (3,1).
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl {
    using Tutorial;

    public class UnderneathGridCoordinateSelector : AAdjacentGridCoordinateSelector {
        protected override GridCoordinateVO CreateCoordinate(GridCoordinateVO sourceCoordinate, int index) {
            return new GridCoordinateVO(sourceCoordinate.X, sourceCoordinate.Y - index);
        }
    }
}
