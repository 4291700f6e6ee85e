/*
 * Restores tutorial progress into the shared TutorialModel from local storage under the configured
 * key. If bytes exist under the key, they are deserialized with the progress VO's serializer.
 * Otherwise a fresh progress object is created and the save signal is dispatched, so the new data
 * is written back under the same key.
 */
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals.Core;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Persistence.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Commands.Core
{
    public class LoadTutorialProgressCommand : ICommand
    {
        private readonly TutorialModel model;
        
        private readonly string key;

        public LoadTutorialProgressCommand(TutorialModel model, string key)
        {
            this.model = model;
            this.key = key;
        }
        
        public void Execute()
        {
            var storageReader = GlobalContext.GetService<ILocalStorageReader>();

            if (storageReader.HasValue(key))
            {
                var serializer = new GameTutorialProgressVO.Serializer();
                // GetBytes is called only after HasValue confirms the key exists.
                model.TutorialProgress = serializer.DeserializeFromBytes(storageReader.GetBytes(key));
                Debug.Log("[LoadTutorialProgressCommand] Tutorial progress loaded!");
            }
            else
            {
                Debug.Log("[LoadTutorialProgressCommand] No tutorial data found. Create new data!");
                model.TutorialProgress = new GameTutorialProgressVO
                {
                    TutorialVersion = "0.1"
                };
                // Dispatched after the model is assigned, so the save command serializes the new
                // object rather than the previous value.
                GlobalContext.GetSignal<SaveTutorialProgressSignal>().Dispatch();
            }
        }
    }
}
