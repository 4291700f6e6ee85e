/*
 * Collects the idle reward through the backend and applies the result to the local game state. On
 * success the profile is refreshed from the returned user, and the reward items are parsed into a
 * Reward tagged IDLE_REWARD. Three signals then go out in a fixed order: profile updated, rewards
 * received, idle reward collected. On failure only BackendRequestFailedSignal is dispatched, typed
 * with the request class.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.Network.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta
{
	public class CollectIdleRewardCommand : ICommand<IdleRewardDefinition>
	{
		public void Execute(IdleRewardDefinition shopPackage)
		{
			CollectIdleRewardBackendRequest.SendRequest(true).Then(rewardResult =>
			                                                       {
				                                                       var playerProfile = GlobalContext.GetModel<IGameState>().Profile;

				                                                       // Applied first so that the item parsing and every
				                                                       // signal listener below see the profile as the
				                                                       // backend returned it.
				                                                       NetworkParser.UpdateUserProfile(playerProfile, rewardResult.user);

				                                                       var items = NetworkParser.ParseBackendRewardResult(rewardResult, playerProfile);
				                                                       var reward = new Reward(EConditionType.IDLE_REWARD, items);

				                                                       GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(playerProfile);

				                                                       GlobalContext.GetSignal<RewardsReceivedSignal>().Dispatch(reward);

				                                                       // Dispatched last, carrying the definition that came
				                                                       // in with the command and the newly built reward.
				                                                       GlobalContext.GetSignal<IdleRewardCollectedSignal>().Dispatch(shopPackage, reward);
			                                                       }).Catch(ex =>
			                                                                {
				                                                                // Nothing in the profile is changed on failure. The
				                                                                // exception is forwarded with the request type so
				                                                                // handlers can tell which call failed.
				                                                                GlobalContext.GetSignal<BackendRequestFailedSignal>().Dispatch<CollectIdleRewardBackendRequest>(
					                                                                ex);
			                                                                });
		}
	}
}
