/*
 * Asset that builds a LeveledFixedDamageEffect on each GetEffect call from a serialized damage
 * value and a flag, both stored as anti-cheat obscured types.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_SpecialLeveledFixedDamage", menuName = "SuperSpellSaga/Spells/Effects/Special Damage/Leveled Fix", order = 1)]
    public class SpecialLeveledFixedDamageEffectDefinition : ASpellEffectDefinition
    {
        /// <summary>
        /// Passed through as the effect's first argument.
        /// </summary>
        [SerializeField]
        private ObscuredInt damage;

        /// <summary>
        /// Passed unchanged as the second argument of LeveledFixedDamageEffect; what it switches is
        /// decided by that effect.
        /// </summary>
        [SerializeField]
        private ObscuredBool doTriggerOnHit;

        public override ISpellEffect GetEffect()
        {
            return new LeveledFixedDamageEffect(damage, doTriggerOnHit);
        }
    }
}
