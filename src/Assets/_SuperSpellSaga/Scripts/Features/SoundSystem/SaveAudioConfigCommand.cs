/*
 * Persists audio volumes. AudioConfig binds this command to SaveAudioConfigSignal, which
 * AudioPlayerService dispatches on every SetVolume call, and the bytes are stored under the key
 * that LoadAudioConfigCommand reads.
 */
using UnityEngine;
using GameUtilities.Communication.Commands.api;
using UnityUtilities.Persistence.Serializers.api;
using GameUtilities.Persistence.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
    public class SaveAudioConfigCommand : ICommand<AudioPlayerOptions>
    {
        private readonly string audioConfigDataKey;

        public SaveAudioConfigCommand(string audioConfigDataKey)
        {
            this.audioConfigDataKey = audioConfigDataKey;
        }

        public void Execute(AudioPlayerOptions audioPlayerOptions)
        {
            // The bytes hold the three category volumes in All, Background, Effect order.
            var playerPrefsByteData = 
                new AudioPlayerOptions.Serializer().Serialize(audioPlayerOptions);
            var localStorageWriter = GlobalContext.GetService<ILocalStorageWriter>();
            localStorageWriter.SetBytes(audioConfigDataKey, playerPrefsByteData);

            Debug.Log("[SaveAudioConfigCommand] Audio Config saved!");
        }
    }
}
