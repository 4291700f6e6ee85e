/*
 * A shop list row that shows one package's icon and localized name and offers one of two buy
 * buttons. The currency button is for in-game packages and the text-priced button is for store
 * purchases. Each SetShopPackage overload fills the row, wires its own button and hides the other.
 * In-game buys go out through BuyShopPackageSignal, while store buys go to ShopService by product
 * id.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using Assets.Source.Prefabed;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop {

    public class ShopListElement : AWidget {
        [SerializeField]
        protected Image icon;
        [PrefabLink]
        [SerializeField]
        private LabelWithCurrencyButton buyButton;
        [PrefabLink]
        [SerializeField]
        private LabelButton buyButtonString;
        [SerializeField]
        private TextMeshProUGUI nameText;
        [SerializeField]
        private LocalizedTextComponent nameTextLoca;

        private IShopPackage shopPackage;

        /// <summary>
        /// In-game package: the cost is shown as a whole number on the currency button, and a click
        /// dispatches the buy signal.
        /// </summary>
        public void SetShopPackage(ShopPackageDefinition shopPackage) {
            this.shopPackage = shopPackage;
            this.icon.sprite = shopPackage.Icon;
            this.nameTextLoca.SetKey(shopPackage.LocaName);
            this.buyButton.SetAmount((int)shopPackage.CostAsInt);
            this.buyButton.ClickCallback += this.OnBuyPackage;
            this.buyButtonString.gameObject.SetActive(false);
        }

        /// <summary>
        /// Store package: the cost is shown as text on the label button, and a click starts a store
        /// purchase instead of dispatching the buy signal.
        /// </summary>
        public void SetShopPackage(InAppPurchaseDefinition shopPackage) {
            this.shopPackage = shopPackage;
            this.icon.sprite = shopPackage.Icon;
            this.nameTextLoca.SetKey(shopPackage.LocaName);
            this.buyButtonString.SetLabel(new LocalizedText(shopPackage.Cost));
            this.buyButtonString.ClickCallback += this.OnBuyStorePackage;
            this.buyButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Hands the package to whatever listens to BuyShopPackageSignal; the row itself neither
        /// checks nor charges the cost.
        /// </summary>
        private void OnBuyPackage() {
            GlobalContext.GetSignal<BuyShopPackageSignal>().Dispatch(this.shopPackage);
        }

        private void OnBuyStorePackage() {
            var shopService = GlobalContext.GetService<ShopService>();
            shopService.PurchaseProduct((shopPackage as InAppPurchaseDefinition).ProductId);
        }
    }
}
