using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	/// <summary>
	/// Asks to buy a package priced in game currency.
	/// </summary>
	public class BuyShopPackageSignal : Signal<IShopPackage>
	{
	}
}
