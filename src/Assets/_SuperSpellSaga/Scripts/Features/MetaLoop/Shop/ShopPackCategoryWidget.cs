/*
 * Fills a fixed set of pack slots in the order packages are added, so the first package goes to
 * slot 0 and the second to slot 1. Packages beyond the slot count are kept in the list but not
 * shown.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop {


    public class ShopPackCategoryWidget : AWidget {
        [SerializeField]
        private ShopPackElement[] availableUIPacks;

        private List<IShopPackage> shopPackages = new List<IShopPackage>();

        public void AddPackage(IShopPackage shopPackage) {
            int index = this.shopPackages.Count;
            this.shopPackages.Add(shopPackage);

            if (this.availableUIPacks.Length <= index) {
                return;
            }

            var uiPackage = this.availableUIPacks[index];
            uiPackage.ShopPackage = shopPackage;
        }
    }
}
