/*
 * Takes the friends read from Facebook, keeps those whose id matches no friend already in the
 * local profile, and asks the backend to add them. AddingFacebookFriendsSignal is dispatched
 * before the request is sent, and AddingFacebookFriendsFinishedSignal is dispatched in the Done
 * callback. A non-empty backend reply is merged into the profile's friend list, and then
 * PlayerProfileUpdatedSignal is dispatched with the profile.
 */
namespace Assets._SuperSpellSaga.Scripts.Facebook {
    using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
    using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
    using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
    using Assets._SuperSpellSaga.Scripts.Native;
    using Assets._SuperSpellSaga.Scripts.Network;
    using Assets._SuperSpellSaga.Scripts.Network.Data;
    using Assets._SuperSpellSaga.Scripts.Network.Requests;
    using GameUtilities.Communication.Commands.api;
    using GameUtilities.Communication.Registries.impl;
    using Galbezo.Scripts.Logger;
    using System;
    using System.Collections.Generic;

    public class UpdateFacebookFriendsCommand : ICommand<List<FacebookFriend>> {
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(UpdateFacebookFriendsCommand));

        public void Execute(List<FacebookFriend> facebookFriends) {
            // A null or empty input ends here, with no backend call and no signal.
            if (facebookFriends == null || facebookFriends.Count == 0) {
                LOGGER.LogInfo("No new Facebook friends!");
                return;
            }

            LOGGER.LogInfo("Checking for facebook friends who play the same game. FB-Friends: {0}", facebookFriends.Count);
            List<string> newFriendIds = new List<string>();
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
            foreach (FacebookFriend facebookFriend in facebookFriends) {
                // Matches on FacebookId against every friend in the profile. For example, with
                // three incoming friends where one id is already known, two ids are sent.
                if (profile.Friends.Value.Find(friend => friend.FacebookId == facebookFriend.Id) == null) {
                    newFriendIds.Add(facebookFriend.Id);
                }
            }

            // When every friend is already known, no signals are dispatched and nothing is sent.
            if (newFriendIds.Count == 0) {
                return;
            }

            GlobalContext.GetSignal<AddingFacebookFriendsSignal>().Dispatch();
            AddFacebookFriendsBackendRequest.SendRequest<BackendFriendList>(newFriendIds, false)
                .Then(result => {
                    OnReceivedResponse(result);
                })
                .Catch(exception => {
                    LOGGER.LogError("Failed to update facebook friends, {0}\n{1}", exception.Message, exception.StackTrace);
                })
                .Done(friendList => {
                    GlobalContext.GetSignal<AddingFacebookFriendsFinishedSignal>().Dispatch();
                });
        }

        private void OnReceivedResponse(BackendFriendList backendFriends) {
            // An empty reply leaves the profile untouched and skips the profile-updated signal.
            if (backendFriends.friendList == null || backendFriends.friendList.Count == 0) {
                return;
            }
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
            NetworkParser.UpdateFriendList(profile.Friends, backendFriends.friendList);
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(profile);
        }
    }
}
