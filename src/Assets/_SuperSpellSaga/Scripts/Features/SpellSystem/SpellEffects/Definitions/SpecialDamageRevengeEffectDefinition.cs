/*
 * Asset with no fields whose GetEffect returns a new SpecialDamageRevengeEffect. Nothing is set in
 * the inspector, so every asset of this type yields the same kind of effect.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    /// <summary>
    /// Its default file name, SpellEffect_SpecialDamage, is shared with
    /// SpecialDamageTokenBasedEffectDefinition; only the menu paths differ.
    /// </summary>
    [CreateAssetMenu(fileName = "SpellEffect_SpecialDamage", menuName = "SuperSpellSaga/Spells/Effects/Special Damage/Revenge", order = 1)]
    public class SpecialDamageRevengeEffectDefinition : ASpellEffectDefinition
    {
        public override ISpellEffect GetEffect()
        {
            return new SpecialDamageRevengeEffect();
        }
    }
}
