/*
 * Computes numbers for a spell chain: its final spell power, a predicted value taken from the
 * first entry's spell definition, and damage as a 0 to 100 share of the value
 * GetMaxHitpointsFromAllPlayers returns.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using GameUtilities.Communication.Services.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services
{
	public class SpellCalculationService : IService
	{
		public ObscuredInt GetSpellPower(ISpellChain spellChain)
		{
			// Power is built in three stages. First, each entry's ModifySpellPower is applied in
			// turn to a running total that starts at 0. Second, each entry adjusts that total
			// through ModifyTotalSpellPower. Finally, the owner's player-level modifier model is
			// applied.
			ObscuredInt spellPower = 0;
			foreach (var entry in spellChain.Entries)
			{
				spellPower = entry.Attachment.SpellPowerModifier.ModifySpellPower(spellChain, spellPower);
			}

			// The first-pass result is frozen here, so every ModifyTotalSpellPower sees the same
			// base even while the total changes.
			var basePower = spellPower;
			foreach (var entry in spellChain.Entries)
			{
				spellPower = entry.Attachment.SpellPowerModifier.ModifyTotalSpellPower(spellChain, spellPower, basePower);
			}

			spellPower = GlobalContext.GetModel<ISpellPowerModifierModel>().GetModifier(spellChain.Owner, spellPower);
			return spellPower;
		}

		public ObscuredInt GetPredictedSpellValue(ISpellChain spellChain)
		{
			var spellEntry = spellChain.First.Attachment as SpellEntryAttachment;
			if (spellEntry != null)
			{
				// Example: chain length 3, the larger of the two base powers 10, and secondary
				// value 4 give 3 * 10 + 4 = 34. A chain whose first entry is not a
				// SpellEntryAttachment predicts 0.
				ObscuredInt predictedValue = (spellChain.ChainLength * Mathf.Max(
												 spellEntry.Spell.SpellDefinition.Category.MetaInfoBasePower,
												 spellEntry.Spell.SpellDefinition.BasePower) +
											 spellEntry.Spell.SpellDefinition.MetaInfoSecondaryValue);
				return predictedValue;
			}
			return 0;
		}

		public ObscuredInt NormalizeDamage(SuperSpellPlayer target, ObscuredInt damage)
		{
			var maxHealth = GlobalContext.GetModel<IPlayerModel>().GetMaxHitpointsFromAllPlayers();
			// Divides damage by max health, clamps the result to 0..1 and scales it to a percent.
			// For example, 50 of 200 gives 25. Negative damage gives 0, and damage above max gives
			// 100.
			var normalized = Mathf.RoundToInt(Mathf.Clamp((int)damage / (float)maxHealth, 0f, 1f) * 100);
			return normalized;
		}
	}
}
