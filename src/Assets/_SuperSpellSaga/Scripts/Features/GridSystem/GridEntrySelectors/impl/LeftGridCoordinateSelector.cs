namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl {
    using Tutorial;

    /// <summary>
    /// Maps index to the cell that many steps left along X in the same row: from (3,2), index 1
    /// gives (2,2).
    /// </summary>
    public class LeftGridCoordinateSelector : AAdjacentGridCoordinateSelector {
        protected override GridCoordinateVO CreateCoordinate(GridCoordinateVO sourceCoordinate, int index) {
            return new GridCoordinateVO(sourceCoordinate.X - index, sourceCoordinate.Y);
        }
    }
}
