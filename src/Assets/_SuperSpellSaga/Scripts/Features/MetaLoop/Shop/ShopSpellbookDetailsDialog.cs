/*
 * A dialog that shows the details of a spellbook package taken from its ShopSpellbookContext and
 * lets the player buy it. OnOpen fills the icon, header, current map area, spell point counts and
 * price from the context's package. The buy button is wired once in InitializeView. Clicking it
 * dispatches BuyShopPackageSignal with that package and closes the dialog.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets.Source.Prefabed;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop {

    /// <summary>
    /// Carries the package to show; the dialog reads it through GetContext when it opens and again
    /// on the buy click.
    /// </summary>
    public class ShopSpellbookContext : IDialogContext {
        public ShopPackageDefinition ShopPackage { get; set; }
    }

    public class ShopSpellbookDetailsDialog : ADialog {
        [SerializeField]
        private Image icon;
        [SerializeField]
        private LocalizedTextComponent headerLocaText;
        [SerializeField]
        private TextMeshProUGUI areaText;
        [SerializeField]
        private TextMeshProUGUI totalSpellPointsText;
        [SerializeField]
        private TextMeshProUGUI eliteSpellPointsText;
        [SerializeField]
        private TextMeshProUGUI ultimateSpellPointsText;

        [PrefabLink]
        [SerializeField]
        private LabelWithCurrencyButton buyButton;

        protected override void InitializeView() {
            base.InitializeView();
            this.buyButton.ClickCallback += this.OnButtonClicked;
        }

        protected override void OnOpen() {
            base.OnOpen();

            ShopSpellbookContext context = this.GetContext<ShopSpellbookContext>();
            // Without a context, the dialog opens with whatever its fields held before.
            if (context == null) {
                return;
            }

            this.icon.sprite = context.ShopPackage.Icon;
            this.headerLocaText.SetKey(context.ShopPackage.LocaName);

            int areaNumber = GlobalContext.GetService<MapProgressService>().GetCurrentAreaNumber();
            this.areaText.SetText("Area " + areaNumber);

            int totalCount = 0;
            int eliteCount = 0;
            int ultimateCount = 0;
            RewardDefinition rewardDef = context.ShopPackage.Reward;

            // The total counts only SPELL_POINTS entries, by their minimum value; a SPELL_POINTS
            // entry of 30 next to an entry of another type with 500 gives 30.
            foreach (var pair in rewardDef.RewardList) {
                if (pair.RewardType != ERewardType.SPELL_POINTS) {
                    continue;
                }

                totalCount += (int)pair.MinValue;
            }

            // Elite and ultimate counts come from indexes 2 and 3 of
            // SpellpointRewardDetails.MinCount, and a count stays 0 when the array is too short;
            // with a length of 3, elite is filled and ultimate shows 0.
            if (rewardDef.SpellpointRewardDetails.MinCount.Length > 2) {
                eliteCount += (int)rewardDef.SpellpointRewardDetails.MinCount[2];
            }
            if (rewardDef.SpellpointRewardDetails.MinCount.Length > 3) {
                ultimateCount += (int)rewardDef.SpellpointRewardDetails.MinCount[3];
            }

            this.totalSpellPointsText.SetLocalizedText(new LocalizedNumber(totalCount));
            this.eliteSpellPointsText.SetLocalizedText(new LocalizedNumber(eliteCount));
            this.ultimateSpellPointsText.SetLocalizedText(new LocalizedNumber(ultimateCount));
            this.buyButton.SetAmount(context.ShopPackage.CostAsInt);
        }

        /// <summary>
        /// The dialog closes on every click, even when no context is set and nothing is dispatched.
        /// </summary>
        private void OnButtonClicked() {
            var context = this.GetContext<ShopSpellbookContext>();
            if (context != null) {
                GlobalContext.GetSignal<BuyShopPackageSignal>().Dispatch(context.ShopPackage);
            }

            this.RequestClose();
        }
    }
}
