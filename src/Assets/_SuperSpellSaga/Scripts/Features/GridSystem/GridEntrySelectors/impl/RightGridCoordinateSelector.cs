namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl {
    using Tutorial;

    /// <summary>
    /// Maps index to the cell that many steps right along X in the same row: from (3,2), index 1
    /// gives (4,2).
    /// </summary>
    public class RightGridCoordinateSelector : AAdjacentGridCoordinateSelector {
        protected override GridCoordinateVO CreateCoordinate(GridCoordinateVO sourceCoordinate, int index) {
            return new GridCoordinateVO(sourceCoordinate.X + index, sourceCoordinate.Y);
        }
    }
}
