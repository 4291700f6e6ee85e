/*
 * Concrete projectile definition whose only customization is the on-hit hook. The rest comes from
 * AProjectileSpellEffectDefinition.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects
{
    [CreateAssetMenu(fileName = "SpellEffect_Projectile", menuName = "SuperSpellSaga/Spells/Effects/Projectile", order = 1)]
    public class ProjectileSpellEffectDefinition : AProjectileSpellEffectDefinition
    {
        protected override ASpellEffect GetOnHitSpellEffect()
        {
            // Creates a new instance on each call, so callers never receive the same hook object.
            return new EffectImpl.DamageSpellEffect();
        }
    }
}
