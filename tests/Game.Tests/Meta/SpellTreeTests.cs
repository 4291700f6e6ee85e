/*
 * Drives the menu scene through the spell tree dialog the way a player would. Helpers open the
 * Mage's tree from the hero tab, pick a collection spell and press its two upgrade buttons, and
 * tap through the upgrade dialog that follows. The tests check three things: a spell won from a
 * quest can take a deck slot and keeps it after a reload from the server; an upgrade the hero
 * can't pay for is refused with the general error popup; and paid upgrades raise spell and hero
 * levels until the coins run out and the buy currency dialog opens. A Run follows each tap so that
 * the next Foreground lookup finds the dialog the tap brought up.
 */
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.BuyCurrency;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroLevelUp;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellUpgrade;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs.Contexts;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Meta.Taps;

namespace Game.Tests.Meta
{
    public class SpellTreeTests
    {
        /// <summary>Taps the spell in the tree's collection, its upgrade button, then the details' upgrade button.</summary>
        private static void Upgrade(MenuScene menu, SpellTreeDialog tree, int spellId)
        {
            CollectionSpell(tree, spellId).GetComponent<Button>().onClick.Invoke();
            Tap(tree.GetComponentInChildren<SelectedSpellWidget>(), "Upgrade");
            menu.Start.Run(0.5f);
            Tap(menu.Foreground<SpellDetailsDialog>(), "Upgrade");
            menu.Start.Run(1f);
        }

        /// <summary>Taps the spell upgrade dialog in front through its steps until it closes.</summary>
        private static void TapThrough(MenuScene menu)
        {
            var upgrade = menu.Foreground<SpellUpgradeDialog>();
            // The number of steps is fixed at four taps, each followed by a second. A dialog with
            // more steps would still be open afterwards, and later Foreground lookups would find
            // it instead of the tree.
            for (var step = 0; step < 4; step++)
            {
                Tap(upgrade, "ClickArea");
                menu.Start.Run(1f);
            }
        }

        /// <summary>The Mage's cell on the hero tab, then the deck button, open her spell tree.</summary>
        private static SpellTreeDialog OpenSpellTree(MenuScene menu)
        {
            var main = menu.Foreground<MainDialog>();
            main.ShowTab(EMainDialogTabs.HeroSelection);
            menu.Start.Run(1f);
            // First() takes the first hero cell in child order, and the summary holds that this
            // cell is the Mage's.
            main.GetComponentsInChildren<HeroListCellRenderer>().First().GetComponent<Button>().onClick.Invoke();
            Tap(main.GetComponentInChildren<SelectedHeroWidget>(), "Deck");
            menu.Start.Run(0.5f);
            return menu.Foreground<SpellTreeDialog>();
        }

        private static SpellWidget CollectionSpell(SpellTreeDialog tree, int spellId)
        {
            // Single throws when no entry, or more than one, has the id. A test given a wrong
            // spell id therefore fails here rather than at a later assert.
            return tree.GetComponentsInChildren<SpellCollectionEntryWidget>().Single(entry => entry.Spell.SpellSlotDefinition.id == spellId).SpellWidget;
        }

        [Fact]
        public void SpellWonFromAQuestIsPutIntoTheDeckInPlaceOfAnother()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                // the first quest, sped up, brings a new spell
                Tap(StartQuest(menu, 0), "SpeedUp");
                menu.Start.Run(1f);
                TapThroughRewards(menu);
                var tree = OpenSpellTree(menu);
                var spellTree = menu.Profile.ActiveCharacter.SpellTree;

                // the player picks the new spell, its select button, then the deck's first slot
                CollectionSpell(tree, 4).GetComponent<Button>().onClick.Invoke();
                Tap(tree.GetComponentInChildren<SelectedSpellWidget>(), "Select");
                // Tapping deck slot 0 while a spell is being selected puts spell 4 into that slot.
                tree.GetComponentsInChildren<SpellDeckSlotWidget>()[0].SpellWidget.GetComponent<Button>().onClick.Invoke();
                menu.Start.Run(2f);

                // Spell 4 now fills active slot 0, and spell 1, which held that slot before, has
                // left the deck with SlotIndex -1.
                Assert.Same(spellTree.GetSpell(4), spellTree.GetActiveSpell(0));
                Assert.Equal(-1, (int)spellTree.GetSpell(1).SlotIndex);
                // closing the tree sends the deck to the server: the next login brings it back
                Tap(tree, "Close");
                menu.Start.Run(1f);
                // The load signal fetches the profile again, so ActiveCharacter is read afresh to
                // get the tree as the server returned it, not the object held before.
                GlobalContext.GetSignal<LoadLocalPlayerDataSignal>().Dispatch();
                menu.Start.Run(1f);
                spellTree = menu.Profile.ActiveCharacter.SpellTree;
                Assert.Same(spellTree.GetSpell(4), spellTree.GetActiveSpell(0));
            }
        }

        [Fact]
        public void UpgradeWithoutEnoughSpellPointsIsRefusedByTheServerAndTheSpellKeepsItsLevel()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var tree = OpenSpellTree(menu);
                OpenDialogVO popup = null;
                // The listener keeps only the last dialog opened, so popup holds whatever the
                // upgrade attempt opened last.
                GlobalContext.GetSignal<OpenDialogSignal>().AddListener(vo => popup = vo);

                Upgrade(menu, tree, 1);

                // The cast throws if the dialog opened last was not a popup, which also fails the
                // test.
                Assert.Equal("label_ex_general_header", ((PopUpDialogContext)popup.Context).HeaderLocaKey);
                // the server kept the spell and the coins as they were: the next login brings them back
                GlobalContext.GetSignal<LoadLocalPlayerDataSignal>().Dispatch();
                menu.Start.Run(1f);
                // Level 1 and 500 coins are the new player's start values, so neither the level
                // nor the coins changed.
                Assert.Equal(1, (int)menu.Profile.ActiveCharacter.SpellTree.GetSpell(1).Level);
                Assert.Equal(500, (int)menu.Profile.SoftCurrency);
            }
        }

        [Fact]
        public void TwoSpellsAreUpgradedForTheirCostTheHeroLevelsUpAndItsDialogClosesAfterItsAnimationAThirdTheCoinsCantPayOpensTheBuyCurrencyDialog()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                // The cheat gives the hero spell points, so in this test only the coins limit how
                // many upgrades go through.
                Cheat(menu, "GetSpellPointsToActiveHero");
                var tree = OpenSpellTree(menu);
                var hero = menu.Profile.ActiveCharacter;

                Upgrade(menu, tree, 1);
                TapThrough(menu);
                // Once the first upgrade dialog closes, the tree is back in front: this upgrade
                // brought no level-up.
                Assert.Same(tree, menu.Dialogs.GetForegroundDialog());
                Upgrade(menu, tree, 2);
                Assert.Equal(2, (int)hero.SpellTree.GetSpell(1).Level);
                Assert.Equal(2, (int)hero.SpellTree.GetSpell(2).Level);
                // Coins go from 500 at the start to 100, so the two upgrades cost 400 together,
                // and 100 is too little for the third upgrade below.
                Assert.Equal(100, (int)menu.Profile.SoftCurrency);
                // The second upgrade takes the hero to level 2, which brings the level-up dialog
                // in after the upgrade dialog.
                Assert.Equal(2, (int)hero.Level);

                // the level-up dialog drains the hero's bar, waits, and a tap closes it
                TapThrough(menu);
                var levelUp = menu.Foreground<HeroLevelUpDialog>();
                var animator = levelUp.GetComponent<Animator>();
                // When the dialog first comes to the front the animator is in
                // ProgressBarAnimation. After one more second it reaches Finished, and only then
                // does the tap on ClickArea close the dialog.
                Assert.Equal(Animator.StringToHash("ProgressBarAnimation"), animator.GetCurrentAnimatorStateInfo(0).shortNameHash);
                menu.Start.Run(1f);
                Assert.Equal(Animator.StringToHash("Finished"), animator.GetCurrentAnimatorStateInfo(0).shortNameHash);
                Tap(levelUp, "ClickArea");
                menu.Start.Run(0.5f);
                Assert.Same(tree, menu.Dialogs.GetForegroundDialog());

                Upgrade(menu, tree, 3);
                // Looking up the buy currency dialog in front is the check itself: the third
                // upgrade opened it instead of paying.
                menu.Foreground<BuyCurrencyDialog>();
                Assert.Equal(1, (int)hero.SpellTree.GetSpell(3).Level);
            }
        }
    }
}
