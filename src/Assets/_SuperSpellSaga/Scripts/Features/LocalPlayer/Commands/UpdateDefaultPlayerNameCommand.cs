/*
 * Replaces the placeholder name "You" with a real one. It tries the native game services alias
 * first and falls back to a random bot fallback name when login fails. Both routes dispatch
 * SetPlayerNameSignal instead of writing the name directly.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.GameData.Bots;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Native;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using VoxelBusters.NativePlugins;
using Random = UnityEngine.Random;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Commands
{
    public class UpdateDefaultPlayerNameCommand : ICommand
    {
        public void Execute()
        {
            var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            // Exact, case-sensitive comparison; any other name, including an empty one, is left
            // untouched.
            if (playerProfile.PlayerName != "You")
            {
                return;
            }

            var nativeService = GlobalContext.GetService<NativeService>();
            nativeService.LoginToGameServices()
                .Then(() =>
                {
                    var nativeGameServices = GlobalContext.GetService<NativeService>();
                    // The local user is cast to the native plugin's User type to read its alias.
                    var alias = ((User) nativeGameServices.GameServices.LocalUser).Alias;
                    GlobalContext.GetSignal<SetPlayerNameSignal>().Dispatch(alias);
                })
                .Catch(exception =>
                {
                    var databaseService = GlobalContext.GetModel<GameDatabaseModel>();
                    var botDatabase = databaseService.Datbase.BotDatabase;
                    var nameCount = botDatabase.ArenaBotFallbackNames.Count;
                    // Random.Range with integers excludes the upper bound, so with 5 names the
                    // index is 0 to 4.
                    var fallbackName = (string) botDatabase.ArenaBotFallbackNames[Random.Range(0, nameCount)];
                    GlobalContext.GetSignal<SetPlayerNameSignal>().Dispatch(fallbackName);
                });
        }
    }
}
