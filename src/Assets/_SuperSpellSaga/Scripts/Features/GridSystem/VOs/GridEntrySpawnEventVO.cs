using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;

using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs
{
	/// <summary>
	/// Event data for a grid entry being spawned. It records the cause, the spawning player and the
	/// target coordinates, and reports the Spawn event type.
	/// </summary>
	public class GridEntrySpawnEventVO : IGridEntryEventVO
	{
		#region Variables

		public readonly ESpawnSources Source;
		public readonly SuperSpellPlayer Spawner;
		public readonly GridCoordinateVO Coordinates;

		#endregion
		
		#region Constructors

		public GridEntrySpawnEventVO(ESpawnSources source, SuperSpellPlayer spawner, GridCoordinateVO coordinates)
		{
			Source = source;
			Spawner = spawner;
			Coordinates = coordinates;
		}

		#endregion
		
		#region IGridEntryVo

		public EGridEntryEventTypes EventType => EGridEntryEventTypes.Spawn;
		
		/// <summary>
		/// This is the highest fixed priority among the event VOs here, next to destroy at 1500 and
		/// move at 10.
		/// </summary>
		public ObscuredInt EventPriority => 2500;
		
		#endregion
	}
}
