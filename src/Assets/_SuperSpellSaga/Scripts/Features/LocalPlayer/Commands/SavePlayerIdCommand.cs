/*
 * Writes a PlayerId to local storage as bytes produced by PlayerId.Serializer, under the key given
 * at construction. This is the same serializer LoadLocalPlayerDataCommand uses to read the id
 * back.
 */
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Persistence.api;
using UnityEngine;
using Galbezo.Scripts.Logger;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Commands
{
    public class SavePlayerIdCommand : ICommand<PlayerId>
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(SavePlayerIdCommand));

        
        private readonly string playerIdKey;

        public SavePlayerIdCommand(string playerIdKey)
        {
            this.playerIdKey = playerIdKey;
        }

        public void Execute(PlayerId playerId)
        {
            var serializer = new PlayerId.Serializer();
            var data = serializer.Serialize(playerId);
			var writerStorage = GlobalContext.GetService<ILocalStorageWriter>();
			writerStorage.SetBytes(playerIdKey, data);
            // Both log arguments are passed as delegates, playerId.ToString as a method group,
            // rather than as finished strings.
            LOGGER.LogInfo("PlayerId '{0}' saved under '{1}'!", playerId.ToString, () => playerIdKey); 
        }
    }
}
