using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop;
using Assets._SuperSpellSaga.Scripts.UISystem.TabViews;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Meta
{
    public class MainDialogTabTests
    {
        [Fact]
        public void MenuOpensTheMainDialogOnTheMapAndATapOnTheShopButtonMakesTheShopTheFocusedTab()
        {
            using (var menu = new MenuScene())
            {
                var dialog = menu.AddMainDialog();
                // the scene's context component opens the main dialog once the scene has started
                menu.Load();
                Assert.Same(dialog, menu.Dialogs.GetForegroundDialog());
                var map = dialog.GetComponentInChildren<MapTabPanel>();
                var shop = dialog.GetComponentInChildren<ShopTabPanel>();
                Assert.True(dialog.IsTabOpened(EMainDialogTabs.Map));
                Assert.True(map.IsFocused);

                // the player taps the shop's button in the tab bar
                var button = dialog.GetComponentInChildren<TabBar>().GetComponentsInChildren<Button>()[0];
                Assert.Same(shop.TabBarButton.gameObject, button.gameObject);
                ((IPointerClickHandler)button).OnPointerClick(new PointerEventData(EventSystem.current));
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
