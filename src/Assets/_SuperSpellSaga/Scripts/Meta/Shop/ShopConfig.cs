using Assets._SuperSpellSaga.Scripts.Meta.HeroKeys;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	/// <summary>
	/// Binds the in-app store and the commands that buy shop packages and collect the free ones.
	/// </summary>
	public class ShopConfig : IConfigEntry
	{
		public void Bind(IBinder binder)
		{
			binder.BindService<ShopService>(new ShopService());

			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<BuyShopPackageSignal>(), new BuyShopPackageCommand());
			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<CollectIdleRewardSignal>(), new CollectIdleRewardCommand());
			binder.SignalBinder.BindCommand(GlobalContext.GetSignal<CollectHeroKeysSignal>(), new CollectHeroKeysCommand());
		}
	}
}
