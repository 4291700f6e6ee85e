/*
 * Computes the mana a spell chain earns. It reads the spell attachment of the chain's first entry
 * and asks that spell's charge calculation for a base amount. It then passes that amount through
 * the owner's charge bar modifier.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;

namespace Assets._SuperSpellSaga.Scripts.Features.ManaSystem.Services
{
	public class MatchManaService : IService
	{
		public MatchManaService() {}

		public ObscuredInt GetEarnedMana(ISpellChain spellChain)
		{
			var spellAttachment = spellChain.First.Attachment as SpellEntryAttachment;
			if (spellAttachment == null)
			{
				// Returning zero makes EarnSpellCastManaCommand skip both the mana drops and the
				// XP grant.
				return 0;
			}

			ObscuredInt manaReceived = spellAttachment.Spell.SpellDefinition.SpellChargeCalculation.CalculateSpellCharge(spellChain);
			manaReceived = GlobalContext.GetModel<IChargeBarModifierModel>().GetModifier(spellChain.Owner, manaReceived);
			return manaReceived;
		}
	}
}
