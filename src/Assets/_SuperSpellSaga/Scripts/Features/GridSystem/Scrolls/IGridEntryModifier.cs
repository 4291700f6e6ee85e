using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls
{
	/// <summary>
	/// A modifier placed on an entry's attachment; modifiers with the same id share one visualizer.
	/// </summary>
	public interface IGridEntryModifier
	{
		ObscuredInt ModifierId { get; }

		IVisualizerFactory VisualizerFactory { get; }

		void AttachTo(IGridEntryAttachment entry);

		void DetachFrom(IGridEntryAttachment entry);
	}
}
