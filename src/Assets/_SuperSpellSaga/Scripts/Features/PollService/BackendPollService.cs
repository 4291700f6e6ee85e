/*
 * Fetches the friend list from the backend and merges it into the local profile. DoPollRequest
 * sends the request, and its success continuation hands the result to OnPollResponse.
 * OnPollResponse skips null or empty lists; otherwise it updates the profile's friends through
 * NetworkParser and dispatches PlayerProfileUpdatedSignal with that same profile. Init attaches a
 * one-shot listener to that signal, which calls StartPollService.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using Galbezo.Scripts.Logger;

namespace Assets._SuperSpellSaga.Scripts.Features.PollService {
    public class BackendPollService : IService, IDisposable {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(BackendPollService));

        public const float POLL_INTERVALL = 30.0f;

        /// <summary>
        /// The listener is registered once, so only the first PlayerProfileUpdatedSignal from any
        /// source reaches StartPollService. Later dispatches, including the one in OnPollResponse,
        /// do not.
        /// </summary>
        public void Init() {
            // Initialize only after no more new player should be expected
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListenerOnce(profile => { StartPollService(); });
        }

        private void StartPollService() {
        }

        public void DoPollRequest() {
            // Failures go to the base request's LogExceptionHandler; OnPollResponse runs only on a
            // successful response.
            GetFriendListBackendRequest.SendRequest<BackendFriendList>(false, ASuperSpellBackendRequest<GetFriendListBackendRequest>.LogExceptionHandler).Then(OnPollResponse);
        }

        private void OnPollResponse(BackendFriendList backendFriends) {
            LOGGER.LogDebug("OnPollResponse");

            // An empty or missing list returns early, so a poll never clears existing friends and
            // fires no profile update.
            if (backendFriends.friendList == null || backendFriends.friendList.Count == 0) {
                return;
            }

            IGameState gameState = GlobalContext.GetModel<IGameState>();
            var profile = gameState.Profile;
            NetworkParser.UpdateFriendList(profile.Friends, backendFriends.friendList);
            
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(profile);
        }

        public void Dispose() {
            LOGGER.LogInfo("Disposing Poll Service");
        }
    }
}
