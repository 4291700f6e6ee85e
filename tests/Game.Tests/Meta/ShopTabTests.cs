/*
 * Buys from the shop tab after switching to it with a pointer click on its tab bar button. The
 * first test buys the rune pack and the spellbook with gems and taps through each rewards dialog.
 * It then checks that a coin pack the remaining 10 gems can't pay only scrolls the shop down to
 * its gem packs. The second test taps the single in-app package, which must end in a popup with no
 * IAP signal and the gems unchanged.
 */
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Intros;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Meta.Taps;

namespace Game.Tests.Meta
{
    public class ShopTabTests
    {
        /// <summary>
        /// Returns the first pack element whose package category matches; elements without a
        /// package give null through the null-conditional, which never equals a category, so they
        /// are skipped. First throws if no pack matches.
        /// </summary>
        private static ShopPackElement Pack(ShopTabPanel shop, EShopPackageCategory category)
        {
            return shop.GetComponentsInChildren<ShopPackElement>().First(pack => pack.ShopPackage?.MetaInfo.Category == category);
        }

        [Fact]
        public void RunePackAndSpellbookAreBoughtWithGemsAndAPackageTheGemsCantPayScrollsToTheGemPacks()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var shop = menu.Foreground<MainDialog>().GetComponentInChildren<ShopTabPanel>();
                ((IPointerClickHandler)shop.TabBarButton.GetComponent<Button>()).OnPointerClick(new PointerEventData(EventSystem.current));
                menu.Start.Run(1f);

                // the player taps the rune pack, then the spellbook and its details' buy button
                Pack(shop, EShopPackageCategory.Runes).Button.onClick.Invoke();
                menu.Start.Run(2f);
                // the rewards dialog's shop intro shows the pack's name
                Assert.Equal("Rune Pouch", menu.Foreground<RewardsDialog>().GetComponentInChildren<ShopRewardIntro>().GetComponentInChildren<TextMeshProUGUI>().text);
                TapThroughRewards(menu);
                Pack(shop, EShopPackageCategory.Spellbooks).Button.onClick.Invoke();
                menu.Start.Run(1f);
                menu.Foreground<ShopSpellbookDetailsDialog>().GetComponentInChildren<Button>().onClick.Invoke();
                menu.Start.Run(2f);
                TapThroughRewards(menu);

                // The rune pack gave hero 2 five runes, the spellbook gave spell 1 of the active
                // hero 10 points, and 10 gems are left.
                Assert.Equal(5, menu.Profile.Characters.Single(hero => hero.CharacterDefinition.Id == 2).Runes.Value);
                Assert.Equal(10, (int)menu.Profile.ActiveCharacter.SpellTree.GetSpell(1).SpellPoints);
                Assert.Equal(10, (int)menu.Profile.HardCurrency);

                // the coin pack costs more gems than are left
                Pack(shop, EShopPackageCategory.SCPack).Button.onClick.Invoke();
                menu.Start.Run(1f);

                // no request was sent, so no refusal popup: the shop scrolled down to its gem packs
                menu.Foreground<MainDialog>();
                // A normalized y of 0 is the bottom of the ScrollRect, where the gem packs are.
                Assert.Equal(0f, shop.GetComponent<ScrollRect>().normalizedPosition.y);
                Assert.Equal(10, (int)menu.Profile.HardCurrency);
                // Neither currency moved, so nothing was bought.
                Assert.Equal(500, (int)menu.Profile.SoftCurrency);
            }
        }

        [Fact]
        public void InAppPackageTappedInTheShopIsDeclinedByTheStoreAndStaysUnpaid()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var shop = menu.Foreground<MainDialog>().GetComponentInChildren<ShopTabPanel>();
                ((IPointerClickHandler)shop.TabBarButton.GetComponent<Button>()).OnPointerClick(new PointerEventData(EventSystem.current));
                menu.Start.Run(1f);
                // Single requires exactly one InAppPurchaseDefinition among the pack elements.
                var gemPack = shop.GetComponentsInChildren<ShopPackElement>().Single(pack => pack.ShopPackage is InAppPurchaseDefinition);
                var paid = 0;
                // The counter rises on every IAP dispatch and must still be 0 after the tap.
                GlobalContext.GetSignal<IAPSignal>().AddListener((data, product, package) => paid++);

                // the player taps the gem pack
                gemPack.Button.onClick.Invoke();
                menu.Start.Run(1f);

                Assert.Equal(0, paid);
                Assert.Equal(50, (int)menu.Profile.HardCurrency);
                menu.Foreground<PopupDialog>();
            }
        }
    }
}
