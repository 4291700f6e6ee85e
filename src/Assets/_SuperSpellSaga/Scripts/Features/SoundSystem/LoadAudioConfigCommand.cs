/*
 * Restores saved audio volumes. If local storage has bytes under the given key, they are
 * deserialized with AudioPlayerOptions.Serializer and replace the options of AudioPlayerService.
 * Without saved data the service keeps its default volume of 1 for every category.
 */
using UnityEngine;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Persistence.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Galbezo.Scripts.Logger;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
    public class LoadAudioConfigCommand : ICommand
    {
        private readonly string audioConfigDataKey;

        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(LoadAudioConfigCommand));

        public LoadAudioConfigCommand(string audioConfigDataKey)
        {
            this.audioConfigDataKey = audioConfigDataKey;
        }

        public void Execute()
        {
            var localStorageReader = GlobalContext.GetService<ILocalStorageReader>();
            if (localStorageReader.HasValue(audioConfigDataKey))
            {
                var serializer = new AudioPlayerOptions.Serializer();
                var audioPlayerOptions = 
                    serializer.DeserializeFromBytes(localStorageReader.GetBytes(audioConfigDataKey));

                // The options object is replaced as a whole, and volumes of sounds that are
                // already playing are not recalculated here.
                GlobalContext.GetService<AudioPlayerService>().AudioPlayerOptions = audioPlayerOptions;
                
                LOGGER.LogInfo("Audio-Config loaded!");
            }
        }
    }
}
