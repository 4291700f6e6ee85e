/*
 * Builds a delayed hit: it spawns a cloned visual and starts the active sound, waits impactDelay,
 * stops that sound, plays the impact sound and despawns the visual. Only after all of that does it
 * append the effect from GetSpellEffect. The same StopAudioSpellEffect instance is given to the
 * active AudioSpellEffect and placed right after the delay.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects
{
    [CreateAssetMenu(fileName = "SpellEffect_AllPlayersTargetSpellEffectDefinition", menuName = "SuperSpellSaga/Spells/Targets/Damage All Players", order = 1)]
    public class AllPlayersTargetSpellEffectDefinition : ASpellEffectDefinition
    {
        /// <summary>
        /// Inspector default of 4, passed unchanged to DelaySpellEffect.
        /// </summary>
        [SerializeField]
        private ObscuredInt impactDelay = 4;
        [SerializeField]
        private PrefabVisualizer applyVisualizer;
        [SerializeField]
        private SpellAudioDefinition activeSpellAudioProvider;
        [SerializeField]
        private SpellAudioDefinition impactAudioProvider;

        public override ISpellEffect GetEffect()
        {
            StopAudioSpellEffect audioSpellEffecT = new StopAudioSpellEffect();
            PrefabVisualizer visualizer = this.applyVisualizer.Clone();

            return new SpellEffectSequence(
                new VisualsSpawnerSpellEffect(visualizer),
                new AudioSpellEffect(this.activeSpellAudioProvider, audioSpellEffecT),
                new DelaySpellEffect(this.impactDelay),
                audioSpellEffecT,
                new AudioSpellEffect(this.impactAudioProvider),
                new VisualsDespawnerSpellEffect(visualizer),
                GetSpellEffect());
        }

        /// <summary>
        /// Overridable hook for the final step of the sequence; the base version returns a new
        /// DamageSpellEffect on each call.
        /// </summary>
        protected virtual ISpellEffect GetSpellEffect()
        {
            return new DamageSpellEffect();
        }
    }
}
