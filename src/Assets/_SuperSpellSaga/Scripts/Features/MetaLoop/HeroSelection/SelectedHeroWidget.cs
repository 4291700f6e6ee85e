/*
 * Overlay that presents one chosen hero. Show fills in the name, rune count, keys, deck spell
 * icons and upgrade count. The select button appears only when the hero is not already active. The
 * select button, deck button and background click area forward to SelectCallback,
 * ShowSpellTreeCallback and ClickCallback, which the owner assigns. Visibility runs through a
 * CanvasGroup that IsVisible mirrors. Hide leaves Hero set.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets.Source.Prefabed;
using _SuperSpellSaga.Scripts.Game.UI;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection
{
    public class SelectedHeroWidget : AWidget
    {
        [SerializeField]
        private CanvasGroup canvasGroup;

        [PrefabLink]
        [SerializeField]
        private BaseButton selectButton;

        [SerializeField]
        private BaseButton deckButton;

        [SerializeField]
        private ClickablePanel clickArea;

        [SerializeField]
        private TextMeshProUGUI heroActiveLabel;

        [SerializeField]
        private LocalizedTextComponent heroNameTxt;

        [SerializeField]
        private LocalizedTextComponent runesTxt;

        [SerializeField]
        private ChestKeysWidget keyWidget;

        [SerializeField]
        private LayoutGroup spellSlotLayouter;

        [SerializeField]
        private CanvasGroup selectButtonContainer;

        [SerializeField]
        [PrefabLink]
        private UpgradeWidget upgradeWidget;

        /// <summary>
        /// Images collected under spellSlotLayouter at initialization; Show writes deck icons into
        /// them by index.
        /// </summary>
        private Image[] spellSlots;

        public bool IsVisible { get; private set; }

        public Character Hero { get; private set; }

        public Action SelectCallback { get; set; }

        public Action ShowSpellTreeCallback { get; set; }

        public Action ClickCallback { get; set; }

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            selectButton.ClickCallback += OnSelectHero;
            deckButton.ClickCallback += OnShowDeck;
            clickArea.OnClickedEvent += OnClicked;
            // Turning the layout group off stops it from repositioning the slots at runtime.
            spellSlotLayouter.enabled = false;
            // GetComponentsInChildren also searches the layouter's own GameObject, so an Image
            // there would count as a slot too.
            spellSlots = spellSlotLayouter.GetComponentsInChildren<Image>();
            canvasGroup.SetVisible(isVisible: false);
        }

        public void Show(Character hero)
        {
            Hero = hero;
            heroNameTxt.SetText(new LocalizedText(hero.CharacterDefinition.Details.CharacterName));
            runesTxt.SetText(new LocalizedNumber(hero.Runes.Value));
            keyWidget.SetAmount((int)hero.Keys, 5);
            // An active hero shows the active label in place of the select button.
            if (hero.IsActive)
            {
                heroActiveLabel.enabled = true;
                selectButtonContainer.SetVisible(isVisible: false);
            }
            else
            {
                heroActiveLabel.enabled = false;
                selectButtonContainer.SetVisible(isVisible: true);
            }
            List<DeckSlot> deckSlots = hero.SpellTree.DeckSlots;
            // Iterates over the slot images, not the deck. deckSlots must have at least as many
            // entries as there are images, and extra deck slots get no icon.
            for (int i = 0; i < spellSlots.Length; i++)
            {
                spellSlots[i].sprite = deckSlots[i].Spell.SpellDefinition.Visuals.Icon;
            }
            int spellUpgradeCount = hero.SpellTree.GetSpellUpgradeCount();
            upgradeWidget.SetUpgradeAmount(spellUpgradeCount, updateVisibility: true);
            // IsVisible is set together with the canvas group, so callers can query the overlay's
            // state.
            IsVisible = true;
            canvasGroup.SetVisible(isVisible: true);
        }

        public void Hide()
        {
            IsVisible = false;
            canvasGroup.SetVisible(isVisible: false);
        }

        private void OnShowDeck()
        {
            ShowSpellTreeCallback.TryInvoke();
        }

        private void OnSelectHero()
        {
            SelectCallback.TryInvoke();
        }

        private void OnClicked()
        {
            ClickCallback.TryInvoke();
        }
    }
}
