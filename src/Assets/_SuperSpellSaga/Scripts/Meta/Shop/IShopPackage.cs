/*
 * Declares a shop package's cost string, localization name and description strings, icon sprite,
 * reward definition and meta info.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	public interface IShopPackage
	{
		string Cost { get; }
		string LocaName 	{ get; }
		string LocaDescription	{ get; }
		Sprite Icon { get; }
		RewardDefinition Reward { get; }

        ShopPackageMetaInfo MetaInfo { get; }
	}
}
