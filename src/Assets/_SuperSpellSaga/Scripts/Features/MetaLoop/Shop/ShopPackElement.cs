/*
 * A shop pack card that displays a package when it is assigned and dispatches a buy request when
 * its button is clicked. Setting ShopPackage always fills the header. Where those optional fields
 * are set, it also shows the total reward amount, the price and the current map area. Awake wires
 * the button to Buy.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop {
    public class ShopPackElement : MonoBehaviour
    {
        public LocalizedTextComponent HeaderLocaText;
        public TextMeshProUGUI Subline;

        public LocalizedTextComponent DescriptionLocaText;
        public LocalizedTextComponent AmountLocaText;

        public LocalizedTextComponent PriceLocaText;
        public TextMeshProUGUI PriceText;

        public Button Button;

        private IShopPackage shopPackage;

        public IShopPackage ShopPackage
        {
            get { return this.shopPackage; }

            set
            {
                this.shopPackage = value;
                // Assigning null stores it but leaves the previous texts on screen.
                if (this.shopPackage != null)
                {
                    var reward = this.shopPackage.Reward;
                    this.HeaderLocaText.SetKey(this.shopPackage.LocaName);

                    if (this.AmountLocaText != null)
                    {
                        // Sums the minimum value of every reward entry, whatever its type; entries
                        // of 5 and 10 show 15.
                        int amount = 0;
                        reward.RewardList.ForEach((pair) => { amount += (int)pair.MinValue; });
                        this.AmountLocaText.SetText(new LocalizedNumber(amount));
                    }

                    // The localized price label takes precedence over the plain text price when
                    // both are set.
                    if (this.PriceLocaText != null)
                    {
                        this.PriceLocaText.SetText(new LocalizedText(this.shopPackage.Cost));
                    }
                    else if (this.PriceText != null)
                    {
                        this.PriceText.SetText(this.shopPackage.Cost);
                    }

                    if (this.Subline != null)
                    {
                        int areaNumber = GlobalContext.GetService<MapProgressService>().GetCurrentAreaNumber();
                        this.Subline.SetText("Area " + areaNumber);
                    }
                }
            }
        }

        /// <summary>
        /// The click listener is added once, in Awake; Buy is virtual so subclasses can change what
        /// a click does.
        /// </summary>
        protected virtual void Awake()
        {
            if (this.Button != null)
            {
                this.Button.onClick.AddListener(Buy);
            }
        }

        /// <summary>
        /// Does nothing when no package is assigned, so a click on an empty card sends no signal.
        /// </summary>
        protected virtual void Buy()
        {
            if (this.ShopPackage != null)
            {
                GlobalContext.GetSignal<BuyShopPackageSignal>().Dispatch(this.ShopPackage);
            }
        }
    }
}
