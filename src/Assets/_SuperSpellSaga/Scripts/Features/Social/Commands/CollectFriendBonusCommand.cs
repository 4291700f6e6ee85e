/*
 * Collects the friend bonus. The rewards dialog with the friend-bonus intro opens first, and only
 * then is the backend request sent. On success, the local profile is updated from the returned
 * user data and announced with PlayerProfileUpdatedSignal. The rewards are then parsed into one
 * Reward, which is dispatched to RewardsReceivedSignal and then FriendBonusCollectedSignal. A
 * failure is reported through BackendRequestFailedSignal, tagged with the request type.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.Network.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.Social.Signals;

namespace Assets._SuperSpellSaga.Scripts.Features.Social.Commands {
    public class CollectFriendBonusCommand : ICommand {
        public void Execute() {
            RewardsDialogContext context = new RewardsDialogContext();
            context.IntroSetup = new RewardIntroSetup(EConditionType.FRIENDBONUS_REWARD);
            // Because the dialog opens before the request is sent, it is already showing whether
            // the request later succeeds or fails.
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<RewardsDialog>(context);

            CollectFriendBonusBackendRequest.SendRequest(false)
                .Then(result => { OnRewardCollected(result); })
                .Catch(OnFailed);
        }

        private void OnRewardCollected(BackendRewardResult result) {
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
            NetworkParser.UpdateUserProfile(profile, result.user);
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(profile);

            // Parsing runs after the profile update and receives the already-updated profile.
            var rewards = NetworkParser.ParseBackendRewardResult(result, profile);

            Reward r = new Reward(EConditionType.FRIENDBONUS_REWARD, rewards);
            GlobalContext.GetSignal<RewardsReceivedSignal>().Dispatch(r);
            // Both signals receive the same Reward instance, with RewardsReceivedSignal dispatched
            // first.
            GlobalContext.GetSignal<FriendBonusCollectedSignal>().Dispatch(r);
        }

        private void OnFailed(Exception exception) {
            GlobalContext.GetSignal<BackendRequestFailedSignal>().Dispatch<CollectFriendBonusBackendRequest>(exception);
        }
    }
}
