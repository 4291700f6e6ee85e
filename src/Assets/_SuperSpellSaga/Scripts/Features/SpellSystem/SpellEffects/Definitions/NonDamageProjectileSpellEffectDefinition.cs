/*
 * Projectile definition matching ProjectileSpellEffectDefinition, except that its on-hit hook
 * returns a new NonDamageProjectileSpellEffect instead of DamageSpellEffect. Everything else comes
 * from AProjectileSpellEffectDefinition.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_NonDamageProjectile", menuName = "SuperSpellSaga/Spells/Effects/Non Damage Projectile", order = 1)]
    public class NonDamageProjectileSpellEffectDefinition : AProjectileSpellEffectDefinition
    {
        protected override ASpellEffect GetOnHitSpellEffect()
        {
            return new NonDamageProjectileSpellEffect();
        }
    }
}
