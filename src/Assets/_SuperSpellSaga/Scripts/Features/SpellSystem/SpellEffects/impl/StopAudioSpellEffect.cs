/*
 * Stops the sound referenced by AudioPlayerHandle and finishes at once; the handle has to be
 * assigned before Execute runs.
 */
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class StopAudioSpellEffect : ASpellEffect
    {
        public AudioPlayerHandle AudioPlayerHandle { get; set; }

        public override void Execute(SpellCastVO castVo)
        {
            AudioPlayerService audioPlayerService = GlobalContext.GetService<AudioPlayerService>();
            // The handle is kept after stopping, so a second Execute passes the same handle again.
            audioPlayerService.StopSound(AudioPlayerHandle);
            
            FinishExecution();
        }

        public override ISpellEffect Clone()
        {
            // The clone starts without a handle, so one must be assigned to it separately.
            return new StopAudioSpellEffect();
        }
    }
}
