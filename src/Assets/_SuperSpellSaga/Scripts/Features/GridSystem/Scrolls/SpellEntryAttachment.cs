/*
 * Attachment that holds a spell card. The mana type comes from the spell definition, base power is
 * the definition's power computed for the card's level, and meta queries are answered by the
 * definition.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls
{
	public class SpellEntryAttachment : AGridEntryAttachment
	{
		public SpellEntryAttachment(ISpellCard spell) : base(spell.SpellDefinition.ManaType)
	    {
		    this.Spell = spell;
		    // The default modifier goes first, so it runs before each definition-supplied modifier
		    // in the composite chain.
		    this.SpellPowerModifier.Modifiers.Add(new DefaultSpellPowerModifier());
            
		    if (spell.SpellDefinition.PowerModifiers != null)
		    {
			    foreach (ASpellPowerModifierDefinition modifierDefinition in spell.SpellDefinition.PowerModifiers)
			    {
				    // Each definition builds its modifier with this attachment, in definition
				    // order; a null list adds none.
				    this.SpellPowerModifier.Modifiers.Add(modifierDefinition.GetModifier(this));
			    }
		    }
	    }
		
		#region Properties

		public override EAttachmentTypes Type { get { return EAttachmentTypes.Spell; } }
		public ISpellCard Spell { get; private set; }

		/// <summary>
		/// Base power is recomputed on every read, so a change to the card's level shows up without
		/// rebuilding the attachment.
		/// </summary>
		public override ObscuredInt BasePower { get { return this.Spell.SpellDefinition.GetCalculatedPower(this.Spell.Level); } }

		#endregion

		#region Members

		public override bool HasMetaInformation(EEffectMetaInformation meta)
		{
		    return this.Spell.SpellDefinition.HasMeta(meta);
		}

	    public override string ToString() { return string.Format("[SpellEntry - {0}]", this.Spell.SpellDefinition.Description.Name); }

	    #endregion
	}
}
