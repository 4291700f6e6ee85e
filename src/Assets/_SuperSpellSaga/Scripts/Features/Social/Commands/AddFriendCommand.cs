/*
 * Adds a friend by tag and token after two local checks: the tag must differ from the local
 * player's own tag and must not already be in the friend list. Either failure shows a toast and
 * sends nothing. Otherwise the backend request is sent. On success, the returned friend is parsed
 * and appended to the profile, then PlayerProfileUpdatedSignal is dispatched. On failure, the
 * activity indicator is stopped and a failure toast is shown.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Social.Commands {
    public class AddFriendCommand : ICommand<string, string> {
        public void Execute(string userTag, string friendToken) {
            // string.Equals here is ordinal and case-sensitive, so tags that differ only in case
            // pass this check. A null userTag throws.
            if (userTag.Equals(GlobalContext.GetModel<IGameState>().Profile.PlayerTag)) {
                ToastVO vo = new ToastVO("Cannot add yourself!");
                GlobalContext.GetSignal<ShowToastSignal>().Dispatch(vo);
                return;
            }

            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
            if (profile.Friends.Value.Find(friend => friend.Tag.Equals(userTag)) != null) {
                ToastVO vo = new ToastVO("Cannot add the same friend twice!");
                GlobalContext.GetSignal<ShowToastSignal>().Dispatch(vo);
                return;
            }

            AddFriendBackendRequest.SendRequest(userTag, friendToken, true)
                .Then((BackendFriend backendFriend) => {
                    Friend friend = NetworkParser.ParseBackendFriend(backendFriend);
                    // The profile is read again when the response arrives, so the friend lands on
                    // whichever profile the game state holds at that moment.
                    profile = GlobalContext.GetModel<IGameState>().Profile;
                    profile.Friends.Add(friend);
                    GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(profile);
                })
                .Catch(ex => {
                    GlobalContext.GetService<ActivityIndicatorService>().StopIndicator();
                    ToastVO vo = new ToastVO("Failed to add friend!");
                    GlobalContext.GetSignal<ShowToastSignal>().Dispatch(vo);
                })
                .Done();
        }
    }
}
