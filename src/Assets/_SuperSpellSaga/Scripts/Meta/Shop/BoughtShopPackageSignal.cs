using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	/// <summary>
	/// Sent when a purchase of a package starts, before the backend has answered.
	/// </summary>
	public class BoughtShopPackageSignal : Signal<IShopPackage>
	{
	}
}
