/*
 * Asset with no settings whose GetEffect returns a new CancelActiveSpellSpellEffect on every call.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    /// <summary>
    /// Nothing is serialized, so every asset of this type produces the same kind of effect.
    /// </summary>
    [CreateAssetMenu(fileName = "SpellEffect_CancelActiveSpell", menuName = "SuperSpellSaga/Spells/Effects/Cancel Active Spell", order = 1)]
    public class CancelActiveSpellSpellEffectDefinition : ASpellEffectDefinition
    {
        public override ISpellEffect GetEffect()
        {
            return new CancelActiveSpellSpellEffect();
        }
    }
}
