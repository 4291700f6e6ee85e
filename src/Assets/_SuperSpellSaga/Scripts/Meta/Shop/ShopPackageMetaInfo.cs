using System;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta.Shop
{
	/// <summary>
	/// How the shop shows a package: the category it is listed under and its background image.
	/// </summary>
	[Serializable]
	public class ShopPackageMetaInfo
	{
		[SerializeField]
		private EShopPackageCategory category = EShopPackageCategory.Other;

		[SerializeField]
		private Sprite backgroundImage;

		public EShopPackageCategory Category
		{
			get { return category; }
		}

		public Sprite BackgroundImage
		{
			get { return backgroundImage; }
		}
	}
}
