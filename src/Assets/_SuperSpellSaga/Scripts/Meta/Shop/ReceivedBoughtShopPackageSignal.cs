using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	/// <summary>
	/// Sent when the backend has confirmed a bought package, with the reward it gave.
	/// </summary>
	public class ReceivedBoughtShopPackageSignal : Signal<IShopPackage, Reward>
	{
	}
}
