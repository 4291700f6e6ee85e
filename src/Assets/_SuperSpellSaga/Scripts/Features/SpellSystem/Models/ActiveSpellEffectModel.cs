/*
 * Stores at most one active spell effect per player, with keys matched through
 * SuperSpellPlayerComparer. Setting null removes the player's entry, and lookups return null for
 * players without one. The listing is lazy, so callers that change the model while walking it must
 * copy it first.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Models.api;
using JetBrains.Annotations;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models
{
    public class ActiveSpellEffectModel : IActiveSpellEffectModel
    {
        private readonly Dictionary<SuperSpellPlayer, ActiveSpell> activeSpellEffects;

        public ActiveSpellEffectModel()
        {
            this.activeSpellEffects = new Dictionary<SuperSpellPlayer, ActiveSpell>(
                SuperSpellPlayerComparer.Instance);
        }

        public bool HasActiveSpellEffect(SuperSpellPlayer player)
        {
            return this.GetActiveEffect(player) != null;
        }

        public ActiveSpell GetActiveEffect(SuperSpellPlayer player)
        {
            ActiveSpell effect = null;
            // TryGetValue leaves effect null when the player has no entry.
            activeSpellEffects.TryGetValue(player, out effect); 
            return effect;
        }

        public IEnumerable<ActiveSpell> GetActiveSpellEffects()
        {
            foreach (var activeSpellEffect in this.activeSpellEffects.Values)
            {
                if (activeSpellEffect != null)
                {
                    yield return activeSpellEffect;
                }
            }
        }

        public void SetActiveEffect(SuperSpellPlayer player, [CanBeNull] ActiveSpell activeEffect)
        {
            if (activeEffect == null)
            {
                activeSpellEffects.Remove(player);
            }
            else
            {
                // Assigning through the indexer replaces an existing entry instead of throwing on
                // a duplicate key.
                activeSpellEffects[player] = activeEffect;
            }
        }
    }
}
