/*
 * Base for the objects that sit inside a grid entry. The constructor gives each attachment its own
 * modifier map, an empty composite spell power modifier and an interaction dispatcher, and
 * subclasses then seed the composite. AttachTo and DetachFrom link and unlink the owning entry.
 * Detaching also drops every listener on the dispatcher, so subscriptions made during one stay on
 * the grid do not carry into the next.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl
{
	public abstract class AGridEntryAttachment : IGridEntryAttachment
	{
		protected AGridEntryAttachment(ManaDefinition manaType)
		{
			this.ManaType               = manaType;
			this.ModifierMap            = new EntryModifierMap(this);
			this.SpellPowerModifier     = new CompositeSpellPowerModifier();
			this.InteractionEventDispatcher = new GridEntryInteractionEventDispatcher();
		}

		#region Properties

		public abstract EAttachmentTypes Type { get; }
		
		public Scrolls.IGridEntry GridEntry { get; private set; }
		/// <summary>
		/// Zero unless a subclass overrides it.
		/// </summary>
		public virtual ObscuredInt BasePower => 0;
		public ManaDefinition ManaType {get; private set;}

		public EntryModifierMap                  ModifierMap            { get; private set; }
		public CompositeSpellPowerModifier       SpellPowerModifier     { get; private set; }
		public GridEntryInteractionEventDispatcher InteractionEventDispatcher { get; private set; }

		#endregion

		#region Members

		public virtual void AttachTo(Scrolls.IGridEntry entry)
		{
			this.GridEntry = entry;
		}

		public virtual void DetachFrom(Scrolls.IGridEntry entry)
		{
			this.GridEntry = null;
			this.InteractionEventDispatcher.ClearListeners();
		}

		public abstract bool HasMetaInformation(EEffectMetaInformation meta);

		#endregion
	}
}
