/*
 * Collects a map reward. It announces the request, asks the backend to collect from the reward's
 * owning slot, and applies the result on success. OnRewardCollected detaches the reward from its
 * slot, refreshes the profile, and builds a Reward with the definition's condition type. It then
 * dispatches slot, collection, profile and reward signals in that order. Failures go to
 * BackendRequestFailedSignal.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.Network.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using System;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Command
{
	public class CollectMapRewardCommand : ICommand<MapReward>
	{
		public void Execute(MapReward reward)
		{
			// Dispatched before the request is sent, so listeners react without waiting for the
			// backend response.
			GlobalContext.GetSignal<MapRewardRequestedSignal>().Dispatch(reward);

			CollectMapRewardBackendRequest.SendRequest(reward.Owner, false)
					.Then(result => OnRewardCollected(reward, result))
					.Catch(OnFailed);
		}

		public static void OnRewardCollected(MapReward mapReward, BackendRewardResult rewardResult)
		{
			// Detached first so that every signal below sees the slot as empty.
			mapReward.Owner.ActiveMapReward = null;

			var playerProfile = GlobalContext.GetModel<IGameState>().Profile;

			NetworkParser.UpdateUserProfile(playerProfile, rewardResult.user);

			var items = NetworkParser.ParseBackendRewardResult(rewardResult, playerProfile);
			var reward = new Reward(mapReward.RewardDefinition.ConditionType, items);

			Rewards.RewardDetails.MapSlot.Set(reward, mapReward.Owner);
			GlobalContext.GetSignal<MapSlotUpdatedSignal>().Dispatch(mapReward.Owner);
			GlobalContext.GetSignal<MapSlotRewardCollectedSignal>().Dispatch(mapReward, reward);
			GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(playerProfile);
			GlobalContext.GetSignal<RewardsReceivedSignal>().Dispatch(reward);
		}

		private void OnFailed(Exception exception)
		{
			GlobalContext.GetSignal<BackendRequestFailedSignal>().Dispatch<CollectMapRewardBackendRequest>(exception);
		}

	}
}
