/*
 * Establishes the local player's identity and then loads the profile from the backend. If local
 * storage already holds a player id, the existing profile is reused and emptied, or a new one is
 * created, and user data is requested at once. Otherwise cloud services are initialized and
 * checked for a stored user id: a found id is offered to the player in a popup, and without one a
 * new id is requested from the Cognito identity pool and logged in. The saveUserToCloud flag links
 * CheckUserIdInCloud to OnCreatedUserId so that only a fresh profile created after a successful
 * cloud check is written back to the cloud. When the backend answers, the profile is filled, saved
 * locally and announced through several signals.
 */
using System;
using Amazon.CognitoIdentity;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Native;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs.Contexts;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.PopUp;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Persistence.api;
using Galbezo.Network.Requests;
using Galbezo.Scripts.Logger;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Commands
{
    public class LoadLocalPlayerDataCommand : ICommand
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(LoadLocalPlayerDataCommand));
        /// <summary>
        /// Key under which the user id is read from and written to native cloud storage; the same
        /// constant is used for both.
        /// </summary>
        public const  string                  CLOUD_USER_ID = "user_id";

        private readonly GameState gameState;
        private readonly string    playerDataKey;
        private readonly string    playerIdKey;

        /// <summary>
        /// Set only when cloud services initialized and held no id. It is read and reset in
        /// OnCreatedUserId, so a new id is stored in the cloud only in that case and not when
        /// initialization failed or the player cancelled the popup.
        /// </summary>
        private bool saveUserToCloud = false;

        public LoadLocalPlayerDataCommand(GameState gameState, string playerDataKey, string playerIdKey)
        {
            this.gameState     = gameState;
            this.playerDataKey = playerDataKey;
            this.playerIdKey   = playerIdKey;
        }

        public void Execute()
        {
            LoadPlayer();
        }

        private void LoadPlayer()
        {
            LOGGER.LogInfo("Loading player!");
            var localDataStorage = GlobalContext.GetService<ILocalStorageReader>();
            // A locally stored id skips the cloud check entirely and goes straight to the backend
            // request.
            if (localDataStorage.HasValue(playerIdKey))
            {
                var serializer = new PlayerId.Serializer();
                var playerId   = serializer.DeserializeFromBytes(localDataStorage.GetBytes(playerIdKey));
                // On a first load there is no profile yet. On a reload the existing profile object
                // is kept and only emptied, so the backend data repopulates it instead of adding
                // to old entries.
                if (gameState.Profile == null)
                {
                    gameState.Profile = new PlayerProfileVO(playerId);
                }
                else
                {
                    CleanPlayerProfile(gameState.Profile);
                }

                LOGGER.LogInfo("Found user with id: {0}!", () => playerId.ToString());
                RequestUserData();
                return;
            }

            LOGGER.LogInfo("No user found!");
            CheckUserIdInCloud();
        }

        /// <summary>
        /// Clears every collection the backend response refills, plus the active character, which
        /// is chosen again in OnReceivedUserData. Friends is held behind a Value wrapper, so its
        /// inner collection is cleared.
        /// </summary>
        private void CleanPlayerProfile(PlayerProfileVO playerProfile)
        {
            playerProfile.Characters.Clear();
            playerProfile.MapSlots.Clear();
            playerProfile.Friends.Value.Clear();
            playerProfile.ActiveCharacter = null;
        }

        private void CheckUserIdInCloud()
        {
            LOGGER.LogInfo("Checking Cloud for User!");
            var nativeService = GlobalContext.GetService<NativeService>();
            nativeService.InitialiseCloudServices()
                         .Then(() =>
                               {
                                   var userId = nativeService.GetStoredString(CLOUD_USER_ID);
                                   // An empty string counts the same as a missing id.
                                   if (!string.IsNullOrEmpty(userId))
                                   {
                                       LOGGER.LogInfo("Found user in cloud! UserId: {0}", userId);
                                       var context = new PopUpDialogContext();
                                       context.HeaderLocaKey  = "label_header_cloudDataPopup";
                                       context.MessageLocaKey = "label_message_cloudDataPopup";
                                       // OK logs in with the cloud id. Cancel creates a new
                                       // profile while saveUserToCloud is still false, so the id
                                       // stored in the cloud is left untouched.
                                       context.Buttons.Add(new PopUpDialogButtonVO("button_ok_popUp", () => LoginUser(userId)));
                                       context.Buttons.Add(new PopUpDialogButtonVO("button_cancel_popUp", CreateProfileAsync));
                                       GlobalContext.GetSignal<OpenDialogSignal>()
                                                    .Dispatch<PopupDialog>(context);
                                       return;
                                   }

                                   LOGGER.LogInfo("No user found in cloud!");
                                   // Must be set before CreateProfileAsync, because
                                   // OnCreatedUserId reads it when the id arrives.
                                   saveUserToCloud = true;
                                   CreateProfileAsync();
                               })
                         .Catch(exception =>
                                {
                                    // If cloud initialization fails, a new profile is still
                                    // created, but saveUserToCloud stays false and nothing is
                                    // stored in the cloud.
                                    LOGGER.LogWarning("Failed to initialize Cloud Services! Error: {0}", exception.Message);
                                    CreateProfileAsync();
                                })
                ;
        }

        private void CreateProfileAsync()
        {
            LOGGER.LogInfo("Requesting id from AWS-Identity-Pool!");
            var amazonService = GlobalContext.GetService<AmazonService>();
            // No Catch is attached here; failures arrive inside the result and are checked in
            // OnCreatedUserId.
            amazonService.RequestUserId()
                         .Then(result => OnCreatedUserId(result))
                ;
        }

        private void OnCreatedUserId(AmazonCognitoIdentityResult<string> result)
        {
            // On a Cognito error, loading stops here: no profile is created and no backend request
            // is sent.
            if (result.Exception != null)
            {
                LOGGER.LogError("Failed to get Cognito Id: " + result.Exception.Message);
                return;
            }

            if (saveUserToCloud)
            {
                LOGGER.LogInfo("Saving User in the Cloud! UserId: {0}", result.Response);
                var nativeService = GlobalContext.GetService<NativeService>();
                nativeService.StoreKey(CLOUD_USER_ID, result.Response);
                saveUserToCloud = false;
            }

            LoginUser(result.Response);
        }

        private void LoginUser(string userId)
        {
            // Always replaces the current profile with a fresh one for this id, for both a cloud
            // id and a newly created id.
            gameState.Profile = new PlayerProfileVO(new PlayerId(userId));
            LOGGER.LogInfo("Received new user id: {0}!", () => gameState.Profile.PlayerId.ToString());
            // Hands the new id on for persisting locally, so a later load can take the
            // local-storage path.
            GlobalContext.GetSignal<SavePlayerIdSignal>()
                         .Dispatch(gameState.Profile.PlayerId);

            RequestUserData();
        }

        private void RequestUserData()
        {
            LOGGER.LogInfo("Requesting user data from backend!");
            GlobalContext.GetSignal<RequestingLoginSignal>()
                         .Dispatch(gameState.PlayerId.ToString());

            // A failed request is only logged by OnFailedReceivingUserData; no retry or fallback
            // follows.
            GetUserDataBackendRequest.SendRequest<BackendUser>(false, GetUserDataBackendRequest.DefaultExceptionHandler)
                                     .Then(user => OnReceivedUserData(user))
                                     .Catch(OnFailedReceivingUserData)
                                     .Done()
                ;
        }

        private void OnReceivedUserData(BackendUser message)
        {
            LOGGER.LogInfo("Received user data from backend! Name: {0}, Unlocked Heroes: {1}", message.name, message.heroList.Count);
            gameState.Profile.PlayerName = message.name;
            gameState.Profile.PlayerTag  = message.tag;
            NetworkParser.UpdateUserProfile(gameState.Profile, message);

            // If no hero in the list is marked active, the first character of the profile is used.
            // This needs UpdateUserProfile to have left at least one character, or the index
            // access throws.
            var activeHero = NetworkParser.GetActiveHero(message.heroList);
            if (activeHero == null)
            {
                gameState.Profile.ActiveCharacter = gameState.Profile.Characters[0];
            }
            else
            {
                gameState.Profile.SetActiveCharacter(activeHero.heroDefinitionId);
            }

            // The profile is saved locally before the loaded and updated signals go out, so
            // listeners see data that is already persisted.
            GlobalContext.GetSignal<SaveLocalPlayerDataSignal>()
                         .Dispatch();

            GlobalContext.GetSignal<PlayerLoadedSignal>()
                         .Dispatch(gameState.Profile);
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>()
                         .Dispatch(gameState.Profile);

            LOGGER.LogInfo("Finished loading user (Name: {0} - Id: {1})", message.name, message.id);
            GlobalContext.GetSignal<UpdateGameServicesIdSignal>()
                         .Dispatch();
            GlobalContext.GetSignal<UpdateDefaultPlayerNameSignal>().Dispatch();
        }

        private void OnFailedReceivingUserData(Exception ex)
        {
            LOGGER.LogError("{0}\n{1}", ex.Message, ex.StackTrace);
        }
    }
}
