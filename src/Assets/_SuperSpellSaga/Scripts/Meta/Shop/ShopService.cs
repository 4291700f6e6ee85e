using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.Requests;

using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using Galbezo.Scripts.Logger;

using IAPBridge.Scripts.Store;

using UnityEngine.Purchasing;

namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	/// <summary>
	/// The in-app store: the packages it has loaded and can sell. A product the store has not
	/// loaded cannot be bought. A product the store sells is reported to the backend, which
	/// verifies the purchase and answers with the profile and the package's reward.
	/// </summary>
	public class ShopService : IService
	{
		private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(ShopService));

		private readonly List<IIAPPackage> availablePackages = new List<IIAPPackage>();

		/// <summary>
		/// The game database is bound after the shop, so the store loads the in-app packages of all
		/// areas once the player has loaded.
		/// </summary>
		public ShopService()
		{
			GlobalContext.GetSignal<PlayerLoadedSignal>().AddListenerOnce(playerProfile => LoadPackages());
		}

		/// <summary>
		/// Empty until the store has loaded its products.
		/// </summary>
		public List<IIAPPackage> AvailablePackages
		{
			get { return availablePackages; }
		}

		public void PurchaseProduct(string productId)
		{
			IIAPPackage package = availablePackages.Find(p => p.ProductId == productId);
			if (package == null)
			{
				LOGGER.LogWarning("Product {0} is not available in the store!", productId);
				return;
			}

			IAPStore.PurchaseProduct(productId, product => OnPurchased(package, product), reason => OnPurchaseFailed(productId, reason));
		}

		private void LoadPackages()
		{
			var packages = new List<IIAPPackage>();
			GameDatabase gameDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
			for (AreaDefinition area = gameDatabase.FirstArea; area != null; area = area.NextArea)
			{
				packages.AddRange(area.IAPPackages.FindAll(package => !packages.Contains(package)));
			}

			IAPStore.LoadProducts(packages.ConvertAll(package => package.ProductId), soldProductIds =>
			{
				availablePackages.Clear();
				availablePackages.AddRange(packages.FindAll(package => soldProductIds.Contains(package.ProductId)));
				GlobalContext.GetSignal<LoadedIAPPackages>().Dispatch(availablePackages);
			});
		}

		private void OnPurchased(IIAPPackage package, Product product)
		{
			var iapData = new IAPData { Store = IAPStore.StoreName, Payload = product.receipt };
			GlobalContext.GetSignal<IAPSignal>().Dispatch(iapData, product, package);

			BuyIAPBackendRequest.SendRequest<BackendRewardResult>(package, iapData, true, BuyIAPBackendRequest.DefaultExceptionHandler)
								.Then(rewardResult =>
								      {
									      BuyShopPackageCommand.ApplyShopReward(rewardResult);
									      GlobalContext.GetSignal<IAPVerifiedSignal>().Dispatch(iapData, product, package);
								      });
		}

		/// <summary>
		/// A purchase the store refused is reported as the shop's failed requests are.
		/// </summary>
		private void OnPurchaseFailed(string productId, string reason)
		{
			LOGGER.LogWarning("Purchase of {0} failed: {1}", productId, reason);
			BuyIAPBackendRequest.DefaultExceptionHandler(new BackendException(reason, EBackendErrorCode.Error));
		}
	}
}
