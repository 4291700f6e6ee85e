/*
 * Declares per-player damage state. Damage modifiers and token effects are added and removed in
 * pairs, the latest damage result is stored and looked up, and immortality is held under anchor
 * objects.
 */
using GameUtilities.Communication.Models.api;

using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Entities.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models
{
	public interface IMatchDamageModel : IModel
	{
		void AddModifier(SuperSpellPlayer player, IDamageModifier modifier);
		void RemoveModifier(SuperSpellPlayer player, IDamageModifier modifier);

		void AddTokenEffect(SuperSpellPlayer player, ITokenEffect effect);
		void RemoveTokenEffect(SuperSpellPlayer player, ITokenEffect effect);

		/// <summary>
		/// StoreDamageResult takes no player argument, while GetLatestDamageResult is looked up by
		/// player.
		/// </summary>
		void StoreDamageResult(DamageResultVO damageResult);

        /// <summary>
        /// To end immortality, pass RemoveImmortality the same player and anchor object that were
        /// given to AddImmortality.
        /// </summary>
        void AddImmortality(SuperSpellPlayer player, object anchor);
        void RemoveImmortality(SuperSpellPlayer player, object anchor);
        bool IsPlayerImmortal(SuperSpellPlayer player);

		DamageResultVO GetLatestDamageResult(SuperSpellPlayer player);
	}
}
