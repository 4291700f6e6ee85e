/*
 * Fills a shop widget from an area pack and dispatches a buy signal when its button is clicked.
 * AddPackage accepts only InAppPurchaseDefinition packages and ignores others. It shows the price,
 * name key and background, plus the minimum hard currency, soft currency and hero rune amounts
 * from the package reward. It also shows the hero name taken from the hero runes entry. Buy
 * dispatches the stored package through BuyShopPackageSignal.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Scripting;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop
{
    public class AreaPackCategoryWidget : AWidget
    {
        [SerializeField]    private Image                  backgroundImage;
        [SerializeField]    private LocalizedTextComponent headerTextLoca;
        [SerializeField]    private LocalizedTextComponent descriptionTextLoca;
        [SerializeField]    private LocalizedTextComponent heroHeaderTextLoca;
        [SerializeField]    private LocalizedTextComponent hcAmountTextLoca;
        [SerializeField]    private LocalizedTextComponent scAmountTextLoca;
        [SerializeField]    private LocalizedTextComponent runesAmountTextLoca;
        [SerializeField]    private TextMeshProUGUI        priceText;
        [SerializeField]    private Button                 button;

        private IShopPackage shopPackage;

        public void AddPackage(IShopPackage shopPackage)
        {
            InAppPurchaseDefinition package = shopPackage as InAppPurchaseDefinition;
            if (package == null)
            {
                // An unsupported package leaves the widget and its stored package unchanged.
                return;
            }

            this.shopPackage = shopPackage;

            this.priceText.SetText(package.Price);
            this.headerTextLoca.SetKey(package.LocaName);

            // Each amount comes from the first reward entry of that type, with MinValue truncated
            // to int, so the reward must contain hard currency, soft currency and hero runes
            // entries.
            RewardDefinition reward = package.Reward;
            this.hcAmountTextLoca.SetText(new LocalizedNumber(
                (int) reward.RewardList.Find(pair => pair.RewardType == ERewardType.HARD_CURRENCY).MinValue));
            this.scAmountTextLoca.SetText(new LocalizedNumber(
                (int) reward.RewardList.Find(pair => pair.RewardType == ERewardType.SOFT_CURRENCY).MinValue));
            RewardPair heroPair = reward.RewardList.Find(pair => pair.RewardType == ERewardType.HERO_RUNES);
            this.runesAmountTextLoca.SetText(new LocalizedNumber((int)heroPair.MinValue));
            // The hero runes entry's DefinedReward is cast to CharacterDefinition to get the
            // hero's name key.
            this.heroHeaderTextLoca.SetText(new LocalizedText(((CharacterDefinition) heroPair.DefinedReward).Details.CharacterName));

            this.backgroundImage.sprite = package.MetaInfo.BackgroundImage;

            if (this.button != null)
            {
                this.button.onClick.AddListener(Buy);
            }
        }

        private void Buy()
        {
            // Until a supported package is stored, there is nothing to buy and a click does
            // nothing.
            if (this.shopPackage != null)
            {
                GlobalContext.GetSignal<BuyShopPackageSignal>().Dispatch(this.shopPackage);
            }
        }
    }

}
