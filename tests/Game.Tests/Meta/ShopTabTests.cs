using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Meta
{
    public class ShopTabTests
    {
        [Fact]
        public void InAppPackageTappedInTheShopIsDeclinedByTheStoreAndStaysUnpaid()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var shop = menu.Foreground<MainDialog>().GetComponentInChildren<ShopTabPanel>();
                ((IPointerClickHandler)shop.TabBarButton.GetComponent<Button>()).OnPointerClick(new PointerEventData(EventSystem.current));
                menu.Start.Run(1f);
                var gemPack = shop.GetComponentsInChildren<ShopPackElement>().Single(pack => pack.ShopPackage is InAppPurchaseDefinition);
                var paid = 0;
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
