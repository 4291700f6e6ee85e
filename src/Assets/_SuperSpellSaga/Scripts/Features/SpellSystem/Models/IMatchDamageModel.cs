/*
 * Contract for per-player damage state in a match. It covers damage modifiers, token effects,
 * immortality granted through anchor objects, and a log of damage results with a lookup of the
 * newest result for a target.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Entities.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models
{
	public interface IMatchDamageModel : IModel
	{
		void AddModifier(SuperSpellPlayer player, IDamageModifier modifier);

		void RemoveModifier(SuperSpellPlayer player, IDamageModifier modifier);

		List<IDamageModifier> GetModifiers(SuperSpellPlayer player);

		void AddTokenEffect(SuperSpellPlayer player, ITokenEffect effect);

		void RemoveTokenEffect(SuperSpellPlayer player, ITokenEffect effect);

		/// <summary>
		/// Any object can serve as the anchor. The same object must be passed to RemoveImmortality
		/// to release it.
		/// </summary>
		void AddImmortality(SuperSpellPlayer player, object anchor);

		void RemoveImmortality(SuperSpellPlayer player, object anchor);

		bool IsPlayerImmortal(SuperSpellPlayer player);

		List<ITokenEffect> GetEffects(SuperSpellPlayer player, Type effectType);

		void StoreDamageResult(DamageResultVO damageResult);

		DamageResultVO GetLatestDamageResult(SuperSpellPlayer player);
	}
}
