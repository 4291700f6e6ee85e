/*
 * Signal that carries the audio player options to be saved.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem.Signals
{
    public class SaveAudioConfigSignal : Signal<AudioPlayerOptions> { }
}
