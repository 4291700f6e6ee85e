using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;

using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs
{
	/// <summary>
	/// Event data for a grid entry's destruction. It records what caused the destruction, the
	/// player behind it and the mana type involved, and reports the Destroy event type with a fixed
	/// priority.
	/// </summary>
	public class GridEntryDestroyEventVO : IGridEntryEventVO
	{
		#region Variables

		public readonly EDestructionSources Source;
		public readonly ManaDefinition ManaType;
		public readonly SuperSpellPlayer SourcePlayer;
		
		#endregion
		
		#region Constructors

		public GridEntryDestroyEventVO(EDestructionSources source, SuperSpellPlayer sourcePlayer, ManaDefinition manaType)
		{
			Source = source;
			ManaType = manaType;
			SourcePlayer = sourcePlayer;
		}

		#endregion
		
		#region IGridEntryVo

		public EGridEntryEventTypes EventType => EGridEntryEventTypes.Destroy;
		
		/// <summary>
		/// Among the event VOs here, this sits between move (10) and spawn (2500); the priority is
		/// a constant and the same for every destroy event.
		/// </summary>
		public ObscuredInt EventPriority => 1500;
		
		#endregion
	}
}
