/*
 * Wires the local player feature into a binder. It creates the game state model, binds it under
 * IGameState and passes it to LocalPlayerService. The map progress and character services are
 * bound as well. Each global signal is mapped to its own command instance, and the two storage
 * keys go to the commands that load or save player data and the player id.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Commands;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Social.Commands;
using Assets._SuperSpellSaga.Scripts.Features.Social.Signals;
using UnityUtilities.Communication;
using UnityEngine;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Configs
{
    [CreateAssetMenu(fileName = "Config_LocalPlayer", menuName =
        "SuperSpellSaga/Configuration/Local Player Config", order = 1)]
    public class LocalPlayerConfigDefinition : AConfigDefinition
    {
        [SerializeField]
        string playerDataKey = "LOCAL_PLAYER_DATA";
        /// <summary>
        /// This field has no SerializeField, unlike playerDataKey, so its value always comes from
        /// this initializer. The load command and the save-id command share it.
        /// </summary>
        string playerIdKey = "GALBEZO_PLAYER_ID";

        public override void Bind(IBinder binder)
        {
            // A new instance is made on each Bind call. The same object is bound as the model and
            // given to LocalPlayerService and to the load, save and set-character commands, so all
            // of them see the same state.
            GameState gameState = new GameState();
            binder.BindModel<IGameState>(gameState);
            binder.BindService(new LocalPlayerService(gameState));
            binder.BindService(new MapProgressService());
            binder.BindService(new CharacterService());

            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<LoadLocalPlayerDataSignal>(),
                new LoadLocalPlayerDataCommand(gameState, playerDataKey, playerIdKey));
            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<SaveLocalPlayerDataSignal>(),
                new SaveLocalPlayerDataCommand(gameState, playerDataKey));

            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<SavePlayerIdSignal>(),
                new SavePlayerIdCommand(playerIdKey));

            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<SetPlayerNameSignal>(),
                new SetPlayerNameCommand());

            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<SetLocalPlayerDeckSignal>(),
                new SetLocalPlayerDeckCommand());

            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<SetLocalPlayerCharacterSignal>(),
                new SetLocalPlayerCharacterCommand(gameState));

            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<AddFriendSignal>(), new AddFriendCommand());
            binder.SignalBinder.BindCommand(GlobalContext.GetSignal<CollectFriendBonusSignal>(),
                new CollectFriendBonusCommand());
        }
    }
}
