using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using GameUtilities.Communication.Registries.impl;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Meta.Taps;

namespace Game.Tests.Meta
{
    public class HeroSelectionTests
    {
        [Fact]
        public void LockedHeroCantBePickedAndOneUnlockedByAQuestsRunesSelectedOnTheHeroTabBecomesActiveAndIsKeptByTheServer()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var dialog = menu.Foreground<MainDialog>();
                dialog.ShowTab(EMainDialogTabs.HeroSelection);
                menu.Start.Run(1f);
                HeroListCellRenderer Cell(int heroId) => dialog.GetComponentsInChildren<HeroListCellRenderer>()
                    .Single(cell => cell.CellData.CharacterDefinition.Id == heroId);
                Assert.False(Cell(2).GetComponent<Button>().interactable);

                // the second quest's runes unlock the Druid: the Mage goes on it and it is sped up with
                // gems given by cheat; the player taps his cell, then the select button
                Cheat(menu, "SetAllCurrenciesTo50000");
                Tap(StartQuest(menu, 1), "SpeedUp");
                menu.Start.Run(1f);
                TapThroughRewards(menu);
                Cell(2).GetComponent<Button>().onClick.Invoke();
                Tap(dialog.GetComponentInChildren<SelectedHeroWidget>(), "Select");
                menu.Start.Run(1f);

                Assert.Equal(2, (int)menu.Profile.ActiveCharacter.CharacterDefinition.Id);
                // the server kept the choice: the next login brings the Druid back as the active hero
                GlobalContext.GetSignal<LoadLocalPlayerDataSignal>().Dispatch();
                menu.Start.Run(1f);
                Assert.Equal(2, (int)menu.Profile.ActiveCharacter.CharacterDefinition.Id);
            }
        }
    }
}
