using System.Linq;
using Assets._SuperSpellSaga.Scripts.Cheats;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.BuyCurrency;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellUpgrade;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Meta
{
    public class SpellTreeTests
    {
        private static void Tap(Component view, string name)
        {
            view.GetComponentsInChildren<Button>(true).First(button => button.name == name).onClick.Invoke();
        }

        /// <summary>Taps the spell in the tree's collection, its upgrade button, then the details' upgrade button.</summary>
        private static void Upgrade(MenuScene menu, SpellTreeDialog tree, int spellId)
        {
            tree.GetComponentsInChildren<SpellCollectionEntryWidget>().Single(entry => entry.Spell.SpellSlotDefinition.id == spellId)
                .SpellWidget.GetComponent<Button>().onClick.Invoke();
            Tap(tree.GetComponentInChildren<SelectedSpellWidget>(), "Upgrade");
            menu.Start.Run(0.5f);
            Tap(menu.Foreground<SpellDetailsDialog>(), "Upgrade");
            menu.Start.Run(1f);
        }

        [Fact]
        public void TwoSpellsAreUpgradedForTheirCostAndTheHeroLevelsUpAThirdTheCoinsCantPayOpensTheBuyCurrencyDialog()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<CheatDialog>();
                menu.Start.Run(0.5f);
                menu.Foreground<CheatDialog>().GetSpellPointsToActiveHero();
                menu.Start.Run(1f);
                GlobalContext.GetSignal<CloseDialogSignal>().Dispatch(typeof(CheatDialog));
                var main = menu.Foreground<MainDialog>();
                main.ShowTab(EMainDialogTabs.HeroSelection);
                menu.Start.Run(1f);

                // the Mage's cell, then the deck button, open her spell tree
                main.GetComponentsInChildren<HeroListCellRenderer>().First().GetComponent<Button>().onClick.Invoke();
                Tap(main.GetComponentInChildren<SelectedHeroWidget>(), "Deck");
                menu.Start.Run(0.5f);
                var tree = menu.Foreground<SpellTreeDialog>();
                var hero = menu.Profile.ActiveCharacter;

                Upgrade(menu, tree, 1);
                var upgrade = menu.Foreground<SpellUpgradeDialog>();
                for (var step = 0; step < 4; step++)
                {
                    Tap(upgrade, "ClickArea");
                    menu.Start.Run(1f);
                }
                Assert.Same(tree, menu.Dialogs.GetForegroundDialog());
                Upgrade(menu, tree, 2);
                Assert.Equal(2, (int)hero.SpellTree.GetSpell(1).Level);
                Assert.Equal(2, (int)hero.SpellTree.GetSpell(2).Level);
                Assert.Equal(100, (int)menu.Profile.SoftCurrency);
                Assert.Equal(2, (int)hero.Level);

                Upgrade(menu, tree, 3);
                menu.Foreground<BuyCurrencyDialog>();
                Assert.Equal(1, (int)hero.SpellTree.GetSpell(3).Level);
            }
        }
    }
}
