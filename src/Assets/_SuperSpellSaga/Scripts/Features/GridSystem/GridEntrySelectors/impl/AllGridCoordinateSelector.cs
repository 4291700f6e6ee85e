/*
 * Adds every coordinate of the grid with x outer and y inner, so a 2 by 2 grid yields (0,0),
 * (0,1), (1,0), (1,1). The source coordinate is ignored.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl
{
    using System.Collections.Generic;
    using GridHelpers;
    using Models.api;
    using Tutorial;

    public class AllGridCoordinateSelector : IGridCoordinateSelector
    {
        public AllGridCoordinateSelector()
        {
        }

        public void AddToSelection(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<GridCoordinateVO> selection)
        {
            for (var x = 0; x < grid.Width; x++)
            {
                for (var y = 0; y < grid.Height; y++)
                {
                    selection.Add(new GridCoordinateVO(x, y));
                }
            }
        }
    }
}
