/*
 * Loads the menu and checks the main dialog's first state: the map tab open and focused, one stage
 * widget, two slot widgets, two quest reward widgets and 500 coins in the currency bar. A pointer
 * click on the shop's tab bar button must then move both focus and visibility from the map to the
 * shop.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Meta
{
    public class MainDialogTabTests
    {
        [Fact]
        public void MenuOpensTheMainDialogOnTheMapWithTheAreasStagesAndQuestsAndTheCoinsAndATapOnTheShopButtonFocusesTheShop()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var dialog = menu.Foreground<MainDialog>();
                var map = dialog.GetComponentInChildren<MapTabPanel>();
                var shop = dialog.GetComponentInChildren<ShopTabPanel>();
                Assert.True(dialog.IsTabOpened(EMainDialogTabs.Map));
                Assert.True(map.IsFocused);
                Assert.Single(map.AreaMapWidget.GetStageWidgets());
                Assert.Equal(2, map.AreaMapWidget.GetSlotWidgets().Count);
                Assert.Equal(2, map.GetComponentsInChildren<QuestSlotRewardWidget>().Length);
                var coins = dialog.GetComponentInChildren<CurrencyBarWidget>().GetCurrencyWidget(ERewardType.SOFT_CURRENCY);
                Assert.Equal("500", coins.GetComponentInChildren<TextMeshProUGUI>().text);

                // the player taps the shop's button in the tab bar
                ((IPointerClickHandler)shop.TabBarButton.GetComponent<Button>()).OnPointerClick(new PointerEventData(EventSystem.current));
                menu.Start.Run(1f);

                Assert.True(dialog.IsTabOpened(EMainDialogTabs.Shop));
                Assert.True(shop.IsFocused);
                Assert.True(shop.IsVisible);
                Assert.False(map.IsFocused);
                Assert.False(map.IsVisible);
            }
        }
    }
}
