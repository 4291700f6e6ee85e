/*
 * Opens the shop tab and collects both free packs, the idle reward and the hero keys, then taps
 * the keys again while their cooldown runs. Both buttons are found by name in the free pack
 * category widget and must start interactable, with the active hero at zero keys. The end state
 * checks the coins, two one-hour timers of 3600 and five keys, so the refused second tap must not
 * have added any keys.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Meta
{
    public class FreePackTests
    {
        [Fact]
        public void IdleRewardAndHeroKeysAreCollectedFromTheShopsFreePacksAndTheKeysRefusedWhileTheirCooldownRuns()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var main = menu.Foreground<MainDialog>();
                main.ShowTab(EMainDialogTabs.Shop);
                menu.Start.Run(1f);
                var free = main.GetComponentInChildren<FreePackCategoryWidget>();
                var buttons = free.GetComponentsInChildren<Button>();
                var idleReward = System.Array.Find(buttons, button => button.name == "IdleReward");
                var heroKeys = System.Array.Find(buttons, button => button.name == "FreeKeys");
                Assert.True(idleReward.interactable);
                Assert.True(heroKeys.interactable);
                Assert.Equal(0, (int)menu.Profile.ActiveCharacter.Keys);

                idleReward.onClick.Invoke();
                heroKeys.onClick.Invoke();
                menu.Start.Run(3f);
                // the keys' pack waits for its cooldown: a tap on it is refused
                ((IPointerClickHandler)heroKeys).OnPointerClick(new PointerEventData(EventSystem.current));
                menu.Start.Run(1f);

                Assert.Equal(525, (int)menu.Profile.SoftCurrency);
                Assert.Equal(3600, menu.Profile.NextIdleRewardTimeLeft.Value);
                Assert.Equal(3600, menu.Profile.NextHeroKeysTimeLeft.Value);
                Assert.False(heroKeys.interactable);
                Assert.Equal(5, (int)menu.Profile.ActiveCharacter.Keys);
            }
        }
    }
}
