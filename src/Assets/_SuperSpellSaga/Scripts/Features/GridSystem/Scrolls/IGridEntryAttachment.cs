/*
 * Contract for content attached to a grid entry, giving its kind, base power, mana type, modifier
 * map, spell power modifier and interaction event dispatcher.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls {
	public interface IGridEntryAttachment {
		EAttachmentTypes Type { get; }
		IGridEntry GridEntry { get; }
		ObscuredInt BasePower { get; }
		ManaDefinition ManaType { get; }

		EntryModifierMap ModifierMap { get; }
		CompositeSpellPowerModifier SpellPowerModifier { get; }
		GridEntryInteractionEventDispatcher InteractionEventDispatcher { get; }

		/// <summary>
		/// Attach and detach both take the entry explicitly, while GridEntry exposes an entry from
		/// the attachment side.
		/// </summary>
		void AttachTo(IGridEntry entry);
		void DetachFrom(IGridEntry entry);

		/// <summary>
		/// Asks whether the attachment carries a given EEffectMetaInformation flag.
		/// </summary>
		bool HasMetaInformation(EEffectMetaInformation meta);
	}
}
