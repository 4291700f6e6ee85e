/*
 * Registers the two audio services and sets up saving and loading of audio volumes. The services
 * are bound first, then SaveAudioConfigSignal is bound to a save command, and last the saved
 * configuration is loaded into AudioPlayerService. Save and load use the same storage key, so what
 * is written after a volume change is read back on the next start.
 */
using UnityEngine;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Persistence.api;
using UnityUtilities.Persistence.Serializers.api;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem.Signals;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
    public class AudioConfig : IConfigEntry
    {
        public void Bind(IBinder binder)
        {
            binder.BindService<AudioPlayerService>(new AudioPlayerService());
            binder.BindService<BackgroundAudioPlayer>(new BackgroundAudioPlayer());
            //##! HANDLE AUDIO CONFIG START

            //AUDIO CONFIG CONFIGRATION VALUES
            string audioConfigDataKey = "sv_audio_conf_v2";

            //Bindings
            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<SaveAudioConfigSignal>(), new SaveAudioConfigCommand(audioConfigDataKey));

            //##! HANDLE AUDIO CONFIG END
            //Load saved audio config
            new LoadAudioConfigCommand(audioConfigDataKey).Execute();
        }
    }
}
