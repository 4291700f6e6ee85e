/*
 * Asset with no fields whose GetEffect returns a new SpecialDamageEnergyBasedEffect, so nothing
 * here is tuned in the inspector. In the effect type's name the words come in a different order
 * than in this class name.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_SpecialEnergyBasedDamage", menuName = "SuperSpellSaga/Spells/Effects/Special Damage/Energy", order = 1)]
    public class SpecialEnergyBasedDamageEffectDefinition : ASpellEffectDefinition
    {
        public override ISpellEffect GetEffect()
        {
            return new SpecialDamageEnergyBasedEffect();
        }
    }
}
