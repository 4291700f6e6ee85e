/*
 * A grid entry modifier that builds one multiplier spell power modifier from the given multiplier.
 * While attached, that modifier sits in the attachment's composite modifier list, and detaching
 * removes that same instance again.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Modifiers
{
	public class SpellPowerModifierGridEntryModifier : AGridEntryModifier
	{
		public SpellPowerModifierGridEntryModifier(ObscuredInt modifierId, IVisualizerFactory visualizerFactory, ObscuredInt multiplier)
			: base(modifierId, visualizerFactory)
		{
			this.Multiplier = (int)multiplier;
			this.modifier   = new MultiplierSpellPowerModifier(multiplier);
		}

		#region Properties

		public ObscuredFloat Multiplier { get; private set; }

		#endregion

		#region Members

		public override void AttachTo(IGridEntryAttachment entry)
		{
			base.AttachTo(entry);
			// The modifier is appended at the end of the list, so it runs after every modifier
			// already present when the composite chains them.
			entry.SpellPowerModifier.Modifiers.Add(this.modifier);
		}

		public override void DetachFrom(IGridEntryAttachment entry)
		{
			base.DetachFrom(entry);
			entry.SpellPowerModifier.Modifiers.Remove(this.modifier);
		}

		#endregion

		private readonly ISpellPowerModifier modifier;
	}
}
