/*
 * Declares an in-app purchase package: a base product id, a list of store and product id pairs as
 * overrides, a settable price string, and a Unity IAP product type.
 */
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

using UnityEngine;
using UnityEngine.Purchasing;

namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	public interface IIAPPackage
	{
		string ProductId 	{ get; }

		List<StoreProductIdPair> ProductIdOverrides { get; }

		string Price 		{ get; set; }
		ProductType ProductType { get; }
	}
}
