using System.Collections.Generic;

using GameUtilities.Communication.Services.api;
using Galbezo.Scripts.Logger;

namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	/// <summary>
	/// The in-app store: the packages it has loaded and can sell. A product the store has not
	/// loaded cannot be bought.
	/// </summary>
	public class ShopService : IService
	{
		private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(ShopService));

		private readonly List<IIAPPackage> availablePackages = new List<IIAPPackage>();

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
		}
	}
}
