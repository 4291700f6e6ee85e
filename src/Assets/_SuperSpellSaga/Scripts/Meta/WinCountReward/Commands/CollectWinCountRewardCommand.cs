/*
 * Sends the collect request for the win count reward and does all further work in the callback of
 * its promise, once the backend answers with a BackendRewardResult. There it writes the returned
 * user into the local profile, parses the reward items against that profile and wraps them in a
 * Reward tagged WIN_COUNT_REWARD, then dispatches three global signals. Failures of the request go
 * to its default exception handler.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Meta.WinCountReward.Signals;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.WinCountReward.Commands
{
	/// <summary>
	/// Collects the win count reward from the backend, updates the profile with the answer and
	/// hands the reward on, as the idle reward is collected.
	/// </summary>
	public class CollectWinCountRewardCommand : ICommand
	{
		public void Execute()
		{
			CollectWinCountRewardBackendRequest.SendRequest<BackendRewardResult>(true, CollectWinCountRewardBackendRequest.DefaultExceptionHandler)
											   .Then(rewardResult =>
											         {
												         var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
												         NetworkParser.UpdateUserProfile(playerProfile, rewardResult.user);

												         var items = NetworkParser.ParseBackendRewardResult(rewardResult, playerProfile);
												         var reward = new Reward(EConditionType.WIN_COUNT_REWARD, items);

												         // All three signals go out after the profile has
												         // been changed, so their listeners already see the
												         // new user data; the same Reward object reaches both
												         // reward signals.
												         GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(playerProfile);
												         GlobalContext.GetSignal<RewardsReceivedSignal>().Dispatch(reward);
												         GlobalContext.GetSignal<WinCountRewardCollectedSignal>().Dispatch(reward);
											         });
		}
	}
}
