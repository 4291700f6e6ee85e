using System.Collections.Generic;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	/// <summary>
	/// Sent when the store has loaded its products, with the packages that can be bought.
	/// </summary>
	public class LoadedIAPPackages : Signal<List<IIAPPackage>>
	{
	}
}
