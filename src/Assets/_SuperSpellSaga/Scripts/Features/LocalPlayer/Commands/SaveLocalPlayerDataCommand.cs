/*
 * Serializes the current GameState profile with PlayerProfileVO.Serializer and writes the bytes to
 * local storage under the key given at construction, replacing any earlier value.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Persistence.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Commands
{
    public class SaveLocalPlayerDataCommand : ICommand
    {
        private readonly string playerDataKey;
        /// <summary>
        /// Holds the GameState rather than a profile, so each execution saves whatever profile is
        /// current at that moment.
        /// </summary>
        private readonly GameState playerModel;

        public SaveLocalPlayerDataCommand(GameState playerModel, string playerDataKey)
        {
            this.playerDataKey = playerDataKey;
            this.playerModel   = playerModel;
        }

        public void Execute()
        {
            var serializer = new PlayerProfileVO.Serializer();
            var data       = serializer.Serialize(playerModel.Profile);
            var writer     = GlobalContext.GetService<ILocalStorageWriter>();
            writer.SetBytes(playerDataKey, data);
            Debug.Log("[SaveLocalPlayerDataCommand] Local player data saved!");
        }
    }
}
