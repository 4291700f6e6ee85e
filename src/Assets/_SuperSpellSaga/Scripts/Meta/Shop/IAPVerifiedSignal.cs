using UnityEngine.Purchasing;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	/// <summary>
	/// Sent when the backend has verified an in-app purchase.
	/// </summary>
	public class IAPVerifiedSignal : Signal<IAPData, Product, IIAPPackage>
	{
	}
}
