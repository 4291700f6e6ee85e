/*
 * A shop package asset that grants free hero keys, with an icon, a reward, shop meta info and
 * three localization keys. Cost is not a price: each read localizes the loca_free key into display
 * text. LocaName and LocaDescription, by contrast, return their raw keys for callers to localize.
 */
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;

namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions
{
    [CreateAssetMenu(fileName = "HeroKeys", menuName = "SuperSpellSaga/Shop/Free Hero Keys - Definition", order = 1)]
    public class FreeHeroKeysDefinition : ADefinition, IShopPackage
    {
        [SerializeField]
        Sprite icon = null;
        [SerializeField]
        RewardDefinition reward = null;
        [SerializeField]
        ShopPackageMetaInfo metaInfo = null;

        /// <summary>
        /// The localization keys are serialized as keys, not display text, and default to empty
        /// strings.
        /// </summary>
        [SerializeField]
        string loca_free = string.Empty;
        [SerializeField]
        string loca_name = string.Empty;
        [SerializeField]
        string loca_description = string.Empty;


        public string Cost
        {
            get 
            {
                // A new LocalizedText is built and localized on every read, so nothing is cached
                // between reads.
                LocalizedText free = new LocalizedText(loca_free);
                return free.Localize();
            }
        }

        public string LocaName
        {
            get { return loca_name; }
        }

        public string LocaDescription
        {
            get { return loca_description; }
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
    }
}
