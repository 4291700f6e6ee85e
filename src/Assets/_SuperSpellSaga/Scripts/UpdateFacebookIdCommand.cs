/*
 * Stores a Facebook id in the local public profile and pushes it to the backend, then announces it
 * through FacebookIdUpdatedSignal. All of this is skipped when the profile already holds the same
 * id.
 */
namespace Assets._SuperSpellSaga.Scripts {
    using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
    using Assets._SuperSpellSaga.Scripts.Network.Requests;
    using GameUtilities.Communication.Commands.api;
    using GameUtilities.Communication.Registries.impl;
    using Galbezo.Scripts.Logger;
    using Assets._SuperSpellSaga.Scripts.Facebook;

    public class UpdateFacebookIdCommand : ICommand<string> {
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(UpdateFacebookIdCommand));

        public void Execute(string facebookId) {
            LOGGER.LogInfo("Checking Facebook ID! " + facebookId);
            // Check if we already have it on the server!
            var profile = GlobalContext.GetModel<IGameState>().Profile;
            // If the stored and incoming ids are both null, this check fails and the update still
            // runs, writing null.
            if (profile.PublicProfile.FacebookId != null && profile.PublicProfile.FacebookId == facebookId) {
                return;
            }

            // Update it
            LOGGER.LogInfo("Updating Facebook ID!");
            profile.PublicProfile.FacebookId = facebookId;
            // The request's result is not awaited; the signal fires right after sending, whatever
            // the backend answers.
            UpdatePublicProfileBackendRequest.SendRequest(profile.PublicProfile);
            GlobalContext.GetSignal<FacebookIdUpdatedSignal>().Dispatch(facebookId);
        }
    }
}
