/*
 * Audio control signals: one sets the volume of an audio category, and the other has no payload
 * and asks for all sound to stop.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem.Signals
{
    public class SetAudioVolumeSignal : Signal<EAudioCategory, float> { }

    public class StopAllSoundSignal : Signal
    {

    }
}
