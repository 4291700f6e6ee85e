/*
 * Builds the deck's slots and routes clicks on them. InitializeWidget creates one
 * SpellDeckSlotWidget under each child of slotContainer, so the slot count follows the scene
 * hierarchy. Each slot's click reports that slot's spell to the callback given in
 * SetSpellSelectedCallback. SetSpellTree fills slots by index from the tree's active spells, while
 * GetSlotWidget and UpdateSlots find slots by spell. Highlight, clear and refresh calls go to
 * every slot.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Extensions;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityEngine.Serialization;
using UnityUtilities.Extensions;
using Assets.Source.Prefabed;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View
{
    public class SpellDeckWidget : AWidget
    {
        [SerializeField]
        private SpellDeckSlotWidget spellSlotPrefab;
        [SerializeField]
        private Transform slotContainer;
        [SerializeField]
        private Animator animator;

        [PrefabLink, SerializeField]
        private BaseButton infoButton;
        [SerializeField]
        private AWidget infoWidget;
        
        /// <summary>
        /// One slot per child of slotContainer, in child order. It is created in InitializeWidget,
        /// which must run before any other method here.
        /// </summary>
        private List<SpellDeckSlotWidget> spellSlots;

        private Action<SpellVO> spellSelectedCallback;

        #region VIEW

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            infoButton.ClickCallback += ShowDeckInfo;

            spellSlots = new List<SpellDeckSlotWidget>(slotContainer.childCount);
            for (int i = 0; i < slotContainer.childCount; i++)
            {
                var slotTransform = slotContainer.GetChild(i);
                var spellSlot = Instantiate(this.spellSlotPrefab, slotTransform, false);
                spellSlots.Add(spellSlot);
                // spellSlot is declared inside the loop, so each lambda captures its own slot and
                // reports that slot's current spell.
                spellSlot.SetClickCallback(() => OnSpellSelected(spellSlot));
            }

            // The info panel starts hidden and opens only through the info button.
            infoWidget.Hide(true);
        }

        private void ShowDeckInfo()
        {
            infoWidget.Show(false);
        }

        protected override void DestroyWidget()
        {
            base.DestroyWidget();
            foreach (var spellSlot in spellSlots)
            {
                // Clearing the callbacks drops the lambdas that point back to this widget.
                spellSlot.SetClickCallback(null);
            }
        }

        #endregion

        public void ShowSlots(bool visible, bool instant)
        {
            animator.SetBool("Instant", instant);
            animator.SetBool("SlotsVisible", visible);
        }

        public void SetSpellTree(SpellTreeVO spellTree)
        {
            // The loop runs to the tree's slot count, not the widget's. GetSlot returns null past
            // the last slot, so the tree must not have more deck slots than slotContainer has
            // children.
            for (int i = 0; i < spellTree.DeckSlotCount; i++)
            {
                var slot = GetSlot(i);
                slot.SetSpell(spellTree.GetActiveSpell(i));
            }
        }

        public SpellDeckSlotWidget GetSlotWidget(SpellVO spell)
        {
            foreach (var slot in spellSlots)
            {
                // The first match wins; returns null when no slot holds the spell.
                if (slot.Spell == spell)
                {
                    return slot;
                }
            }
            return null;
        }

        public void HighlightSlots(SpellCategoryDefinition spellCategory)
        {
			foreach (var spellSlot in spellSlots)
			{
                spellSlot.Highlight(spellCategory);
			}
		}

		public void ClearHighlight()
		{
			foreach (var spellSlot in spellSlots)
			{
				spellSlot.ClearHighlight();
			}
		}

		public void UpdateUI()
        {
            for (int i = 0; i < spellSlots.Count; i++)
            {
                var slot = spellSlots[i];
                slot.UpdateUI();
            }
        }

        public void SetSpellSelectedCallback(Action<SpellVO> callback)
        {
            spellSelectedCallback = callback;
        }

        private SpellDeckSlotWidget GetSlot(int index)
        {
            // An out-of-range index gives null instead of throwing.
            return index >= 0 && index < spellSlots.Count ? spellSlots[index] : null;
        }

        #region USER ACTIONS

        private void OnSpellSelected(SpellDeckSlotWidget spellSlot)
        {
            // Passes the slot's current spell, which is null for an empty slot.
            spellSelectedCallback.TryInvoke(spellSlot.Spell);
        }

        public void UpdateSlots(params SpellVO[] spells)
        {
            // Spells not shown in any slot are skipped.
            foreach (var spellVo in spells)
            {
                var widget = GetSlotWidget(spellVo);
                if (widget != null)
                {
                    widget.UpdateUI();
                }
            }
        }
        #endregion

    }
}
