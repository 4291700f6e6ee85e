/*
 * Builds a timed shield effect from inspector settings: the shield's length comes from
 * SpellDurationService, and the shield filters only spell-sourced damage. Around the shield, a
 * sequence spawns a cloned visual, starts the active audio, runs the shield, stops that audio and
 * despawns the visual. One StopAudioSpellEffect and one visualizer clone are shared between the
 * main sequence and the shield's destroyed path, so both paths act on the same audio and the same
 * spawned visual.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.ActiveSpells.SpellEffects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Helpers.Filters;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects
{
    [CreateAssetMenu(fileName = "SpellEffect_ActiveShield", menuName = "SuperSpellSaga/Spells/Effects/Active/Shield", order = 1)]
    public class ActiveShieldSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private EActiveSpellEffectDurations duration;
        [SerializeField]
        private PrefabVisualizer visualizer;
        [SerializeField]
        private SpellAudioDefinition blockedAudio;
        [SerializeField]
        private SpellAudioDefinition destroyedAudio;
        [SerializeField]
        protected SpellAudioDefinition activeAudio;

        public override ISpellEffect GetEffect()
        {
            // Converts the duration category into a tick count for this effect; the service is
            // asked again on every GetEffect call.
            ObscuredInt durationTicks = GlobalContext.GetService<SpellDurationService>().GetStatusEffectTicks(this.duration);

            ActiveShieldSpellEffect activeShieldSpellEffect = new ActiveShieldSpellEffect(durationTicks);
            // Only damage whose source type is Spell reaches this shield's filter; other damage
            // sources are not matched by it.
            activeShieldSpellEffect.DamageFilter = new SourceTypeDamageFilter(new[] { EDamageSourceTypes.Spell });

            // Cloned once per call; this one clone is spawned by the main sequence and despawned
            // by both the destroyed path and the end of the main sequence.
            PrefabVisualizer shieldVisualizer = this.visualizer.Clone();
            // A single instance is handed to the active AudioSpellEffect, runs first in the
            // destroyed sequence and runs again after the shield in the main sequence.
            StopAudioSpellEffect blockedDestroyedStopAudio = new StopAudioSpellEffect();
            activeShieldSpellEffect.BlockedSpellEffect = new AudioSpellEffect(blockedAudio);
            // On destruction the active audio is stopped before the destroyed sound plays, and the
            // shield visual is despawned last.
            activeShieldSpellEffect.ShieldDestroyedSpellEffect = new SpellEffectSequence(
                blockedDestroyedStopAudio,
                new AudioSpellEffect(destroyedAudio),
                new VisualsDespawnerSpellEffect(shieldVisualizer));

            return new SpellEffectSequence(
                new VisualsSpawnerSpellEffect(shieldVisualizer), 
                new AudioSpellEffect(activeAudio, blockedDestroyedStopAudio), 
                activeShieldSpellEffect,
                blockedDestroyedStopAudio,
                new VisualsDespawnerSpellEffect(shieldVisualizer));
        }
    }
}
