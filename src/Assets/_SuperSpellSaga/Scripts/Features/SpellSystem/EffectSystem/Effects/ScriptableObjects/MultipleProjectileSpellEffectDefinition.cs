/*
 * Extends the damaging projectile definition. It takes the effect its base class assembles and
 * wraps it in RepeatedSpellEffect, set by a projectile count and a tick interval. ProjectileCount
 * exposes the count to other code without a setter.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects
{
    [CreateAssetMenu(fileName = "SpellEffect_MultipleProjectiles", menuName = "SuperSpellSaga/Spells/Effects/Multiple projectiles", order = 1)]
    public class MultipleProjectileSpellEffectDefinition : ProjectileSpellEffectDefinition
    {
        [SerializeField]
        private ObscuredInt projectileCount;
        [SerializeField]
        private ObscuredInt intervalTicks;

        public ObscuredInt ProjectileCount => projectileCount;

        public override ISpellEffect GetEffect()
        {
            // Built first so that repetition wraps whatever the base chain assembles. In
            // ProjectileSpellEffectDefinition, the on-hit hook is overridden to DamageSpellEffect.
            ISpellEffect baseEffect = base.GetEffect();

            return new RepeatedSpellEffect(baseEffect, projectileCount, intervalTicks);
        }
    }
}
