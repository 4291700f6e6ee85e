/*
 * Base for projectile effects: the flight length in ticks comes from SpellDurationService for the
 * chosen fly speed. A ProjectileSpawnerSpellEffect receives that length, a cloned projectile
 * visual and the on-hit sequence. The on-hit sequence spawns a cloned impact visual and then runs
 * the effect a subclass supplies through GetOnHitSpellEffect.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Services;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    public abstract class AProjectileSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private ESpellExecutionSpeeds flySpeed;
        [SerializeField]
        private PrefabVisualizer impactVisualizer;
        [SerializeField]
        private ProjectileVisualizer projectileVisualizer;

        /// <summary>
        /// Called once per GetEffect call; returns the effect applied on impact, which runs after
        /// the impact visual is spawned.
        /// </summary>
        protected abstract ASpellEffect GetOnHitSpellEffect();

        public override ISpellEffect GetEffect()
        {
            ObscuredInt totalTicks = GlobalContext.GetService<SpellDurationService>().GetExecutionTicks(this.flySpeed);

            SpellEffectSequence onHitSpellEffects = new SpellEffectSequence(
                new VisualsSpawnerSpellEffect(this.impactVisualizer.Clone()),
                this.GetOnHitSpellEffect());

            ProjectileSpawnerSpellEffect projectileSpawnerSpellEffect = new ProjectileSpawnerSpellEffect(
                totalTicks,
                  this.projectileVisualizer.Clone(),
                onHitSpellEffects);

            return projectileSpawnerSpellEffect;
        }
    }
}
