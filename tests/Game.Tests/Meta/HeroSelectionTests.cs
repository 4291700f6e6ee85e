using System.Linq;
using Assets._SuperSpellSaga.Scripts.Cheats;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Persistence.api;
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
        public void LockedHeroCantBePickedAndAnUnlockedOneSelectedOnTheHeroTabBecomesActiveAndIsSaved()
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

                // the Druid is unlocked by cheat; the player taps his cell, then the select button
                GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<CheatDialog>();
                menu.Start.Run(0.5f);
                menu.Foreground<CheatDialog>().UnlockAllCharacters();
                menu.Start.Run(1f);
                GlobalContext.GetSignal<CloseDialogSignal>().Dispatch(typeof(CheatDialog));
                menu.Start.Run(0.5f);
                Tapped(Cell(2)).onClick.Invoke();
                var selected = dialog.GetComponentInChildren<SelectedHeroWidget>();
                System.Array.Find(selected.GetComponentsInChildren<Button>(), button => button.name == "Select").onClick.Invoke();
                menu.Start.Run(1f);

                Assert.Equal(2, (int)menu.Profile.ActiveCharacter.CharacterDefinition.Id);
                var saved = new PlayerProfileVO.Serializer().DeserializeFromBytes(
                    GlobalContext.GetService<ILocalStorageReader>().GetBytes("LOCAL_PLAYER_DATA"));
                Assert.Equal(2, (int)saved.ActiveCharacter.CharacterDefinition.Id);
            }
        }
    }
}
