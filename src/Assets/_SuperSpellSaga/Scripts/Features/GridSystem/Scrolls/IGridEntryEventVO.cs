using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls
{
	/// <summary>
	/// Something that happened to a grid entry (spawn, move, destroy).
	/// </summary>
	public interface IGridEntryEventVO
	{
		EGridEntryEventTypes EventType { get; }

		/// <summary>
		/// Orders events that happen together.
		/// </summary>
		ObscuredInt EventPriority { get; }
	}
}
