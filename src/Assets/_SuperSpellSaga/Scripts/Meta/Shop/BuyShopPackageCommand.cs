using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.HeroKeys;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	/// <summary>
	/// Buys a package the shop shows. The free idle reward and free hero keys are collected through
	/// their own signals; an in-app package is bought through the shop service's store; a package
	/// priced in game currency is bought from the backend, and the profile and reward it answers
	/// with are handed on; one priced above the player's hard currency shows the hard currency
	/// packages instead.
	/// </summary>
	public class BuyShopPackageCommand : ICommand<IShopPackage>
	{
		public void Execute(IShopPackage shopPackage)
		{
			if (shopPackage is IdleRewardDefinition)
			{
				GlobalContext.GetSignal<CollectIdleRewardSignal>().Dispatch((IdleRewardDefinition) shopPackage);
				return;
			}

			if (shopPackage is FreeHeroKeysDefinition)
			{
				GlobalContext.GetSignal<CollectHeroKeysSignal>().Dispatch();
				return;
			}

			var iapPackage = shopPackage as IIAPPackage;
			if (iapPackage != null)
			{
				GlobalContext.GetService<ShopService>().PurchaseProduct(iapPackage.ProductId);
				return;
			}

			var shopPackageDefinition = shopPackage as ShopPackageDefinition;
			if (shopPackageDefinition == null)
			{
				return;
			}

			if (shopPackageDefinition.CostAsInt > (int)GlobalContext.GetModel<IGameState>().Profile.HardCurrency)
			{
				GlobalContext.GetSignal<ShowHardCurrencyPackages>().Dispatch();
				return;
			}

			GlobalContext.GetSignal<BoughtShopPackageSignal>().Dispatch(shopPackage);
			BuyShopPackageBackendRequest.SendRequest<BackendRewardResult>(shopPackageDefinition, true)
										.Then(rewardResult =>
										      {
											      var reward = ApplyShopReward(rewardResult);
											      GlobalContext.GetSignal<ReceivedBoughtShopPackageSignal>().Dispatch(shopPackage, reward);
										      });
		}

		/// <summary>
		/// Takes the server's answer to a shop purchase into the profile and announces the profile and
		/// the reward; shared with the in-app purchases of ShopService.
		/// </summary>
		internal static Reward ApplyShopReward(BackendRewardResult rewardResult)
		{
			var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
			NetworkParser.UpdateUserProfile(playerProfile, rewardResult.user);

			var items = NetworkParser.ParseBackendRewardResult(rewardResult, playerProfile);
			var reward = new Reward(EConditionType.SHOP, items);

			GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(playerProfile);
			GlobalContext.GetSignal<RewardsReceivedSignal>().Dispatch(reward);
			return reward;
		}
	}
}
