/*
 * Fills the protected GetSpellEffect hook of AllPlayersTargetSpellEffectDefinition with a new
 * NonDamageProjectileSpellEffect. The all-players targeting comes from the base class.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_NonDamageAllPlayersTargetSpellEffectDefinition", menuName = "SuperSpellSaga/Spells/Targets/Non-Damage All Players", order = 1)]
    public class NonDamageAllPlayersTargetSpellEffectDefinition : AllPlayersTargetSpellEffectDefinition
    {
        protected override ISpellEffect GetSpellEffect()
        {
            return new NonDamageProjectileSpellEffect();
        }
    }
}
