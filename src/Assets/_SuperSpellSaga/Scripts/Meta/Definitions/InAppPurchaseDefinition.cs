/*
 * Describes a real-money shop package for Unity IAP: a default product id with per-store
 * overrides, the product type, a display price, an icon, a reward and localization keys.
 * StoreProductIdPair ties one EAppStore value to one product id. ProductId looks up an override
 * for the Google Play store and falls back to the default id when none exists. Cost and Price read
 * and write the same field, and unlike the free packages the name and description keys can be set
 * at runtime.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;

namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions
{
    /// <summary>
    /// Serializable so that lists of pairs can be edited inline in the inspector of the IAP
    /// definition.
    /// </summary>
    [System.Serializable]
    public class StoreProductIdPair
    {
        [SerializeField]
        EAppStore store;
        [SerializeField]
        string productId = string.Empty;


        public EAppStore Store { get { return store; } }

        public string ProductId { get { return productId; } }
    }

    [CreateAssetMenu(fileName = "IAPDefinition", menuName = "SuperSpellSaga/Shop/IAP - Definition", order = 1)]
    public class InAppPurchaseDefinition : ADefinition, IShopPackage, IIAPPackage
    {
        [SerializeField]
        List<StoreProductIdPair> productIdOverrides = null;
        [SerializeField]
        ProductType productType = ProductType.Consumable;
        /// <summary>
        /// Serialized default display price, kept until something writes through Cost or Price.
        /// </summary>
        [SerializeField]
        string cost = "$999";

        [SerializeField]
        Sprite icon = null;
        [SerializeField]
        RewardDefinition reward = null;
        [SerializeField]
        ShopPackageMetaInfo metaInfo = null;

        [SerializeField]
        string productId = string.Empty;
        [SerializeField]
        string loca_name = string.Empty;
        [SerializeField]
        string loca_description = string.Empty;


        public string Cost
        {
            get { return cost; }
            set { cost = value; }
        }

        public string ProductId
        {
            get 
            {
                // The store is fixed here, so overrides for any other EAppStore value are never
                // returned by this property.
                var store = EAppStore.GooglePlayStore;
                // Find returns the first pair for that store. With no such pair, for example when
                // the list only holds another store's entry, the default productId is returned.
                var productIdPair = productIdOverrides.Find((StoreProductIdPair pair) => pair.Store == store);
                if (null != productIdPair)
                {
                    return productIdPair.ProductId;
                }
                return productId; 
            }
        }

        public List<StoreProductIdPair> ProductIdOverrides
        {
            get { return productIdOverrides; }
        }

        public string LocaName
        {
            get { return loca_name; }
            set { loca_name = value; }
        }

        public string LocaDescription
        {
            get { return loca_description; }
            set { loca_description = value; }
        }


        public Sprite Icon 
        {
            get { return icon; }
        }

        public RewardDefinition Reward 
        { 
            get { return reward; }
        }

        public ShopPackageMetaInfo MetaInfo
        {
            get { return metaInfo; }
        }

        /// <summary>
        /// An alias of Cost, so a price set through either property is seen by both.
        /// </summary>
        public string Price
        { 
            get { return Cost; }
            set { Cost = value; }
        }

        public ProductType ProductType
        {
            get { return productType; }
        }
    }
}
