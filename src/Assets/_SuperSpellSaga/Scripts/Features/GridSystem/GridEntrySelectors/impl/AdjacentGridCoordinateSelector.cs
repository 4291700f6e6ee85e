/*
 * Selects the orthogonal neighbours of the source through one composite of left, above, right and
 * underneath selectors. Whatever each of them adds is appended in that order.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl {
    using System.Collections.Generic;
    using GridHelpers;
    using Models.api;
    using Tutorial;

    public class AdjacentGridCoordinateSelector : IGridCoordinateSelector {
        private readonly IGridCoordinateSelector selector;

        /// <summary>
        /// The composite is built once per instance and reused on every call.
        /// </summary>
        public AdjacentGridCoordinateSelector() {
            this.selector = new CompositeGridCoordinateSelector(
                new LeftGridCoordinateSelector(),
                new AboveGridCoordinateSelector(),
                new RightGridCoordinateSelector(),
                new UnderneathGridCoordinateSelector());
        }

        public void AddToSelection(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<GridCoordinateVO> result) {
            this.selector.AddToSelection(grid, sourceCoordinate, result);
        }
    }
}
