/*
 * Base for grid entry modifiers; it stores an id and a visualizer factory. AttachTo and DetachFrom
 * do nothing here, so a subclass overrides them only when its modifier changes the attachment.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls
{
	public abstract class AGridEntryModifier : IGridEntryModifier
	{
		protected AGridEntryModifier(ObscuredInt modifierId, IVisualizerFactory visualizerFactory)
		{
			this.ModifierId = modifierId;
			this.VisualizerFactory   = visualizerFactory;
		}

		#region Properties

		public ObscuredInt ModifierId { get; private set; }

		public IVisualizerFactory VisualizerFactory { get; private set; }

		#endregion

		#region Members

		public virtual void AttachTo(IGridEntryAttachment entry)
		{
		}

		public virtual void DetachFrom(IGridEntryAttachment entry)
		{
		}

		#endregion
	}
}
