using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs
{
    public class GridPathAnimationVO
    {
        public IEnumerable<GridCoordinateVO> Coordinates;
        public float Duration;
        public readonly float Delay;

        /// <summary>
        /// closeAfterSeconds is the time one run along the path takes (1 second unless given).
        /// Delay defaults to 0, and it cannot be changed after construction, unlike the other
        /// fields.
        /// </summary>
        public GridPathAnimationVO(IEnumerable<GridCoordinateVO> coordinates, float closeAfterSeconds = 1f, float delay = 0.0f)
        {
            Coordinates = coordinates;
            Duration = closeAfterSeconds;
            Delay = delay;
        }
    }
}
