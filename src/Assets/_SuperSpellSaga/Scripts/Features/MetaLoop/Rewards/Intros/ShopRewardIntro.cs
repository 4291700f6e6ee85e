/*
 * The shop variant of the reward intro. It shows the purchased package's icon, when there is one,
 * and its name.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Intros
{
    public class ShopRewardIntro : RewardIntro<ShopIntroSetup>
    {
        [SerializeField] private LocalizedTextComponent packageNameTxt;
        [SerializeField] private Image packageIcon;

        protected override void Setup(ShopIntroSetup setup)
        {
            base.Setup(setup);

            // Without an icon the image is disabled, so no sprite left from an earlier setup is
            // shown.
            if (setup.PackageIcon != null)
            {
                packageIcon.sprite = setup.PackageIcon;
                packageIcon.enabled = true;
            }
            else
            {
                packageIcon.enabled = false;
            }
            
            // The package name is passed as a localization key, not as the final text.
            packageNameTxt.SetText(new LocalizedText(setup.PackageName));
        }
    }
}
