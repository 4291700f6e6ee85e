using UnityEngine.Purchasing;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	/// <summary>
	/// Sent when the store reports a completed in-app purchase, before the backend has verified it.
	/// </summary>
	public class IAPSignal : Signal<IAPData, Product, IIAPPackage>
	{
	}
}
