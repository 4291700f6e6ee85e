/*
 * Runs each child selector in list order against the same source and result list. Coordinates
 * build up in that order, and duplicates between children are kept.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl
{
    using System.Collections.Generic;
    using GridHelpers;
    using Models.api;
    using Tutorial;

    public class CompositeGridCoordinateSelector : IGridCoordinateSelector
    {
        /// <summary>
        /// The list is public and can be changed after construction, so selectors added to it later
        /// take part in later calls.
        /// </summary>
        public readonly List<IGridCoordinateSelector> Selectors;

        public CompositeGridCoordinateSelector(params IGridCoordinateSelector[] selectors)
        {
            this.Selectors = new List<IGridCoordinateSelector>();
            this.Selectors.AddRange(selectors);
        }

        public void AddToSelection(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<GridCoordinateVO> selection)
        {
            foreach (var selector in this.Selectors)
            {
                selector.AddToSelection(grid, sourceCoordinate, selection);
            }
        }
    }
}
