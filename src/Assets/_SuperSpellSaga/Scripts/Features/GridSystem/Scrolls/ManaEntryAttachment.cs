/*
 * Attachment for a plain mana entry. Its power modifier chain starts with one default spell power
 * modifier, its base power stays zero, and it reports no meta information for any query.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls
{
	public class ManaEntryAttachment : AGridEntryAttachment
	{
		public ManaEntryAttachment(ManaDefinition manaType) : base(manaType)
		{
			this.SpellPowerModifier.Modifiers.Add(new DefaultSpellPowerModifier());
		}

		#region Properties

		public override EAttachmentTypes Type { get { return EAttachmentTypes.Mana; } }

		#endregion

	    #region Members

	    public override bool HasMetaInformation(EEffectMetaInformation meta)
		{
		    return false;
		}

	    /// <summary>
	    /// This uses the mana definition's name, so ManaType must be non-null here.
	    /// </summary>
	    public override string ToString() { return string.Format("[ManaEntry - {0}]", this.ManaType.Name); }

		#endregion
	}
}
