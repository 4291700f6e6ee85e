/*
 * Exposes a shop package authored as an asset through IShopPackage: an integer cost, name and
 * description strings, an icon, the RewardDefinition granted and meta info. Cost is kept as a raw
 * int and formatted for display on each read.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using UnityEngine;
using UnityEngine.Assertions;

namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions
{
    [CreateAssetMenu(fileName = "ShopPackage", menuName = "SuperSpellSaga/Shop/Shop Package - Definition", order = 1)]
    public class ShopPackageDefinition : ADefinition, IShopPackage
    {
        /// <summary>
        /// Defaults to 9999 when a new asset is created, until a designer sets a price.
        /// </summary>
        [SerializeField] private int cost = 9999;

        [SerializeField] private string loca_name = String.Empty;
        [SerializeField] private string loca_description = String.Empty;

        [SerializeField] private Sprite icon;
        [SerializeField] private RewardDefinition reward;
        [SerializeField] private ShopPackageMetaInfo metaInfo;

        public int CostAsInt
        {
            get { return cost; }
			set { cost = value; }
		}

		/// <summary>
		/// Builds a new LocalizedNumber from the current cost on every access, so a change made
		/// through CostAsInt shows up on the next read.
		/// </summary>
		public string Cost
		{
			get
			{
				var localizedMoney = new LocalizedNumber(cost);
				return localizedMoney.Localize();				
			}
		}

        public string LocaName
        {
            get {
                return loca_name;
            }
        }

        public string LocaDescription
        {
            get
            {
                return loca_description;
            }
        }

        public Sprite Icon
        {
            get
            {
                return icon;
            }
        }

        public RewardDefinition Reward
        {
            get
            {
                return reward;
            }
        }

        public ShopPackageMetaInfo MetaInfo
        {
            get
            {
                return metaInfo;
            }
        }
    }
}
