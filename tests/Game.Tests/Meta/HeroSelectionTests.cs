using System.Collections.Generic;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Cheats;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Registries.impl;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Meta
{
    public class HeroSelectionTests
    {
        private static Button Tapped(HeroListCellRenderer cell)
        {
            return cell.GetComponent<Button>();
        }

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
                Assert.False(Tapped(Cell(2)).interactable);

                // the second quest's runes unlock the Druid: the Mage goes on it and it is sped up with
                // gems given by cheat; the player taps his cell, then the select button
                GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<CheatDialog>();
                menu.Start.Run(0.5f);
                menu.Foreground<CheatDialog>().SetAllCurrenciesTo50000();
                menu.Start.Run(1f);
                GlobalContext.GetSignal<CloseDialogSignal>().Dispatch(typeof(CheatDialog));
                var quest = menu.Profile.MapSlots[1].ActiveMapReward;
                GlobalContext.GetSignal<StartQuestSignal>().Dispatch(quest, new List<Character> { menu.Profile.ActiveCharacter });
                menu.Start.Run(1f);
                GlobalContext.GetSignal<SpeedUpQuestSignal>().Dispatch(quest, 100);
                menu.Start.Run(1f);
                Tapped(Cell(2)).onClick.Invoke();
                var selected = dialog.GetComponentInChildren<SelectedHeroWidget>();
                System.Array.Find(selected.GetComponentsInChildren<Button>(), button => button.name == "Select").onClick.Invoke();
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
