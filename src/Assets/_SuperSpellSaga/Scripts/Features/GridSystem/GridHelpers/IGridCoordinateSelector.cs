using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridHelpers
{
    /// <summary>
    /// Picks coordinates of a grid, seen from a source coordinate.
    /// </summary>
    public interface IGridCoordinateSelector
    {
        /// <summary>
        /// Adds the selected coordinates to <paramref name="selection"/>.
        /// </summary>
        void AddToSelection(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<GridCoordinateVO> selection);
    }
}
