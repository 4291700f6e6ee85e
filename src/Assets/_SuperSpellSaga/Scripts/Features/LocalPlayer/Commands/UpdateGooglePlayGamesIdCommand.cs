/*
 * Fills in the account's Google Play Games id when it is empty. After a successful login to the
 * native game services, the local user's identifier is stored as GoogleId and the account is sent
 * to the backend. An id already present ends the command at once.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Native;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using VoxelBusters.NativePlugins;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Commands
{
    public class UpdateGooglePlayGamesIdCommand : ICommand
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(UpdateGooglePlayGamesIdCommand));

        /// <summary>
        /// Captured in Execute so the login callback writes to the profile read at that time.
        /// </summary>
        private PlayerProfileVO playerProfile;

        public void Execute()
        {
            LOGGER.LogInfo("Checking PlayGames ID!");
            playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            // A non-empty id ends the command; only a null or empty id leads to the login.
            if (!string.IsNullOrEmpty(playerProfile.Account.GoogleId))
            {
                return;
            }

            var nativeService = GlobalContext.GetService<NativeService>();
            // No Catch is attached: if login fails the id stays empty, and the next execution
            // tries again.
            nativeService.LoginToGameServices()
                         .Then(() =>
                               {
                                   LOGGER.LogInfo("Updating PlayGames ID!");
                                   var identifier = ((User) GlobalContext.GetService<NativeService>().GameServices.LocalUser).Identifier;
                                   playerProfile.Account.GoogleId = identifier;
                                   // The result of the account update is not observed here.
                                   UpdateUserAccountBackendRequest.SendRequest(playerProfile.Account);
                               });
        }
    }
}
