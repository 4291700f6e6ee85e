/*
 * Asset that builds a new SpecialDamageTokenBasedEffect from a serialized damage amount and a
 * token definition each time GetEffect is called.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_SpecialDamage", menuName = "SuperSpellSaga/Spells/Effects/Special Damage/Token Based", order = 1)]
    public class SpecialDamageTokenBasedEffectDefinition : ASpellEffectDefinition
    {
        /// <summary>
        /// ObscuredInt keeps the damage masked in memory by the anti-cheat toolkit; the value is
        /// passed straight to the effect.
        /// </summary>
        [SerializeField]
        private ObscuredInt damage;

        /// <summary>
        /// The token that SpecialDamageTokenBasedEffect is built with; it is not used by this
        /// class.
        /// </summary>
        [SerializeField]
        private TokenDefinition token;

        public override ISpellEffect GetEffect()
        {
            return new SpecialDamageTokenBasedEffect(damage, token);
        }
    }
}
