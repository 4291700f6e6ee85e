/*
 * Builds a repeating effect: a total duration from SpellDurationService is split into effectCount
 * intervals, and a TickingSpellEffect runs the tick effect over that duration at that interval.
 * Each tick's effect is wrapped so that a successful result spawns the tick visual and plays the
 * tick sound. Around the ticking, a sequence spawns a cloned visual and starts the active audio,
 * then stops that audio and despawns the visual.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.ActiveSpells;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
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
    [CreateAssetMenu(fileName = "SpellEffect_Ticking", menuName = "SuperSpellSaga/Spells/Effects/Active/Ticking", order = 1)]
    public class ActiveSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private EActiveSpellEffectDurations duration;
        [SerializeField]
        private ObscuredInt effectCount;
        [SerializeField]
        private ASpellEffectDefinition tickEffect;
        [SerializeField]
        private PrefabVisualizer visualizer;
        [SerializeField]
        private SpellAudioDefinition activeAudio;
        [SerializeField]
        private PrefabVisualizer tickVisualizer;
        [SerializeField]
        private SpellAudioDefinition tickAudio;
        [SerializeField]
        private AudioSpellEffect cachedAudioSpellEffect;

        public override ISpellEffect GetEffect()
        {
            ObscuredInt durationTicks = GlobalContext.GetService<SpellDurationService>().GetStatusEffectTicks(this.duration);
            // Integer division truncates: 10 total ticks over 3 effects gives an interval of 3. An
            // effectCount of 0 throws DivideByZeroException.
            ObscuredInt tickDuration = (ObscuredInt)((int)durationTicks / (int)this.effectCount);

            PrefabVisualizer effectVisualizer = this.visualizer.Clone();

            // The same stop instance is passed to the active audio effect and runs after the
            // ticking ends.
            StopAudioSpellEffect activeEffectSpellEffect = new StopAudioSpellEffect();
            // Stored in a field, so each call replaces it; the GetAudioHandle delegate below is
            // bound to the instance created here, not to later values of the field.
            cachedAudioSpellEffect = new AudioSpellEffect(activeAudio, activeEffectSpellEffect);

            OnSpellEffectSuccessfullSpellEffect onSuccessSequence = new OnSpellEffectSuccessfullSpellEffect(
                this.tickEffect.GetEffect(),
                GetSuccessSequence
                );

            return new SpellEffectSequence(
                new VisualsSpawnerSpellEffect(effectVisualizer),
                this.cachedAudioSpellEffect,
                new TickingSpellEffect(
                    onSuccessSequence,
                    durationTicks,
                    tickDuration,
                    this.cachedAudioSpellEffect.GetAudioHandle
                    ),
                activeEffectSpellEffect,
                new VisualsDespawnerSpellEffect(effectVisualizer));
        }

        /// <summary>
        /// Builds a fresh follow-up sequence each time it is invoked; the result argument is not
        /// read, and the tick audio is given no stop effect.
        /// </summary>
        private ISpellEffect GetSuccessSequence(ISpellEffectResult result)
        {
            return new SpellEffectSequence(
                new VisualsSpawnerSpellEffect(this.tickVisualizer),
                new AudioSpellEffect(this.tickAudio, null));
        }
    }
}
