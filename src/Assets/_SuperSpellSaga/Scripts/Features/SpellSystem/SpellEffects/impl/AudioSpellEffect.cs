/*
 * Plays a spell's audio clip through the global audio service and finishes immediately, without
 * waiting for the sound to end. A missing definition or audio provider skips playback but still
 * finishes, so a chain never stalls on absent audio. For repeating sounds the playing handle is
 * handed to a linked stop effect, which can later end the loop.
 */
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class AudioSpellEffect : ASpellEffect
    {
        readonly SpellAudioDefinition spellAudioDefinition;
        readonly StopAudioSpellEffect stopAudioSpellEffect;
        AudioPlayerHandle audioHandle;

        public AudioSpellEffect(SpellAudioDefinition spellAudioDefinition, StopAudioSpellEffect stopAudioSpellEffect = null)
        {
            this.spellAudioDefinition = spellAudioDefinition;
            this.stopAudioSpellEffect = stopAudioSpellEffect;
        }

        public override void Execute(SpellCastVO castVo)
        {
            if (spellAudioDefinition == null)
            {
                FinishExecution();
                return;
            }
            if (spellAudioDefinition.AudioProvider == null)
            {
                FinishExecution();
                return;
            }

            var audioDef = spellAudioDefinition.AudioProvider.GetAudioClip();

            var audioService = GlobalContext.GetService<AudioPlayerService>();
            audioHandle = audioService.PlaySound(audioDef, spellAudioDefinition.Repeat);
            // The handle is passed on only for repeating audio; a one-shot sound never reaches the
            // stop effect.
            if (stopAudioSpellEffect != null && spellAudioDefinition.Repeat)
            {
                stopAudioSpellEffect.AudioPlayerHandle = audioHandle;
            }
            FinishExecution();
        }

        public AudioPlayerHandle GetAudioHandle()
        {
            return audioHandle;
        }

        public override ISpellEffect Clone()
        {
            // The clone has no linked stop effect, so a cloned repeating sound never hands its
            // handle on; the handle stays reachable through GetAudioHandle.
            return new AudioSpellEffect(spellAudioDefinition, null);
        }
    }
}
