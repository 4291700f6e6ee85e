using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;

using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs
{
	/// <summary>
	/// Event data for a grid entry moving from one coordinate to another. It records the cause and
	/// both coordinates, and reports the Move event type.
	/// </summary>
	public class GridEntryMoveEventVO : IGridEntryEventVO
	{
		public readonly EMoveSources Source;
		public readonly GridCoordinateVO PreviousCoordinate;
		public readonly GridCoordinateVO NewCoordinate;
		
		public GridEntryMoveEventVO(EMoveSources source, GridCoordinateVO previousCoordinate, GridCoordinateVO newCoordinate)
		{
			Source = source;
			PreviousCoordinate = previousCoordinate;
			NewCoordinate = newCoordinate;
		}

		#region IGridEntryVo

		public EGridEntryEventTypes EventType => EGridEntryEventTypes.Move;
		
		/// <summary>
		/// This is the lowest fixed priority of the three event VOs here, next to destroy at 1500
		/// and spawn at 2500.
		/// </summary>
		public ObscuredInt EventPriority => 10;
		
		#endregion
	}
}
