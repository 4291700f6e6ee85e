/*
 * An intro setup for shop rewards that carries the package name and an optional icon. The
 * condition type is fixed to SHOP.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Helpers;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Intros
{
    public class ShopIntroSetup : RewardIntroSetup
    {
        public readonly string PackageName;
        /// <summary>
        /// May be null, in which case ShopRewardIntro hides the icon image.
        /// </summary>
        public readonly Sprite PackageIcon;

        public ShopIntroSetup(string packageName, Sprite icon) : base(EConditionType.SHOP)
        {
            PackageName = packageName;
            PackageIcon = icon;
        }
    }
}
