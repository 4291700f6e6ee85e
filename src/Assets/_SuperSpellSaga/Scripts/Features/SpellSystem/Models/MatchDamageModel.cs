/*
 * Stores per-player damage state for a match in a dictionary keyed through
 * SuperSpellPlayerComparer. Each call, queries included, fetches the player's entry through
 * GetOrAdd. Each entry holds lists of damage modifiers, token effects and immortality anchors.
 * Separately, all damage results are kept in arrival order, so the newest one for a target is
 * found by scanning backwards.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Entities.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using ClassExtensions.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models
{
	public class MatchDamageModel : IMatchDamageModel
    {
	    private readonly List<DamageResultVO> damageResults = new List<DamageResultVO>();
	    private readonly Dictionary<SuperSpellPlayer, PlayerData> playerEntries;

	    public MatchDamageModel()
	    {
		    // The comparer decides which SuperSpellPlayer instances share one entry.
		    playerEntries = new Dictionary<SuperSpellPlayer, PlayerData>(SuperSpellPlayerComparer.Instance);
	    }

        public void AddModifier(SuperSpellPlayer player, IDamageModifier modifier)
        {
            GetPlayerData(player).DamageModifiers.Add(modifier);
        }

        private PlayerData GetPlayerData(SuperSpellPlayer player)
        {
            return playerEntries.GetOrAdd(player);
        }

        public void RemoveModifier(SuperSpellPlayer player, IDamageModifier modifier)
        {
            GetPlayerData(player).DamageModifiers.Remove(modifier);
        }

        public List<IDamageModifier> GetModifiers(SuperSpellPlayer player)
        {
            // Returns the stored list itself, so a caller that changes it changes the model.
            return GetPlayerData(player).DamageModifiers;
        }

        public void AddTokenEffect(SuperSpellPlayer player, ITokenEffect effect)
        {
	        GetPlayerData(player).TokenEffects.Add(effect);
        }

        public void RemoveTokenEffect(SuperSpellPlayer player, ITokenEffect effect)
        {
	        GetPlayerData(player).TokenEffects.Remove(effect);
        }

        public void AddImmortality(SuperSpellPlayer player, object anchor)
        {
            // Anchors behave like a count: the same anchor added twice needs two removals, since
            // List.Remove drops one occurrence.
            GetPlayerData(player).ImmortalAnchors.Add(anchor);
        }

        public void RemoveImmortality(SuperSpellPlayer player, object anchor)
        {
            GetPlayerData(player).ImmortalAnchors.Remove(anchor);
        }

        public bool IsPlayerImmortal(SuperSpellPlayer player)
        {
            // True while at least one anchor remains.
            return GetPlayerData(player).ImmortalAnchors.Count > 0;
        }

		public List<ITokenEffect> GetEffects(SuperSpellPlayer player, Type effectType)
		{
			var entry = GetPlayerData(player);
			// Capacity is preset to the total effect count, the most that can match.
			var result = new List<ITokenEffect>(entry.TokenEffects.Count);
			foreach (var tokenEffect in entry.TokenEffects)
			{
				// Exact runtime type match: subclasses of effectType do not match, and an
				// interface type matches nothing.
				if (tokenEffect.GetType() == effectType)
				{
					result.Add(tokenEffect);
				}
			}
			return result;
		}

		public void StoreDamageResult(DamageResultVO damageResult)
		{
			// This class never removes results, so the list keeps growing.
			damageResults.Add(damageResult);
		}

		public DamageResultVO GetLatestDamageResult(SuperSpellPlayer player)
		{
			var idx = damageResults.Count;
			// idx-- > 0 visits Count-1 down to 0, so the latest stored result for the target wins.
			// Returns null when the target has none.
			while(idx --> 0)
			{
				if (damageResults[idx].Target == player)
				{
					return damageResults[idx];
				}
			}
			return null;
		}

	    /// <summary>
	    /// The list fields are readonly references, but their contents change through the model's
	    /// methods.
	    /// </summary>
	    private class PlayerData
	    {
		    public readonly List<object> ImmortalAnchors;
		    public readonly List<IDamageModifier> DamageModifiers;
		    public readonly List<ITokenEffect> TokenEffects;

		    public PlayerData()
		    {
			    ImmortalAnchors = new List<object>();
			    DamageModifiers = new List<IDamageModifier>();
			    TokenEffects = new List<ITokenEffect>();
		    }
	    }
    }
}
