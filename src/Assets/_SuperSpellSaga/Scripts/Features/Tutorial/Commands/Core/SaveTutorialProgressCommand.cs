/*
 * Serializes the model's current tutorial progress and writes the bytes to local storage under the
 * key. The load command reads that key back with the same serializer type, so the two must stay in
 * step. Whatever model.TutorialProgress holds at call time is written, with no check on its value.
 */
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Persistence.api;
using Galbezo.Scripts.Logger;
using UnityEngine;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Commands.Core
{
    public class SaveTutorialProgressCommand : ICommand
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(SaveTutorialProgressCommand));

        private readonly TutorialModel model;
        
        private readonly string key;
        
        public SaveTutorialProgressCommand(TutorialModel model, string key)
        {
            this.model = model;
            this.key = key;
        }
        
        public void Execute()
        {
            var storageWriter = GlobalContext.GetService<ILocalStorageWriter>();
            ISerializer<GameTutorialProgressVO> serializer = new GameTutorialProgressVO.Serializer();
            var serialized = serializer.Serialize(model.TutorialProgress);
            
            // CoreTutorialConfig passes the same key to the load and save commands, so both use
            // one storage slot.
            storageWriter.SetBytes(key, serialized);
            
            LOGGER.LogInfo("Tutorial progress saved!");
        }
    }
}
