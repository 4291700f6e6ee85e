using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	/// <summary>
	/// Asks the shop to scroll to the hard currency packages.
	/// </summary>
	public class ShowHardCurrencyPackages : Signal
	{
	}
}
