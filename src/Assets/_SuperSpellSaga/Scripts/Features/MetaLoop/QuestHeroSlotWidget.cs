/*
 * One hero slot on the quest screen: a button, a hero preview and an optional mana icon. Its look
 * is driven by the animator bools IsManaVisible, IsEnabled, IsSelected, IsSelectable and IsFilled.
 * Clicks are passed on to ClickCallback, which the owning slot list assigns.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class QuestHeroSlotWidget : AWidget
    {
        private const            float     manaIconScale = 0.57f;
        [SerializeField]         private   Animator          animator;
        [SerializeField]         private   HeroAnchor        heroAnchor;
        [SerializeField]         private   Button            button;
        [SerializeField]         private   Image             manaTypeIcon;
        public                   bool      SlotActive      { get; private set; }
        public                   Action    ClickCallback   { get; set; }
        public                   Character AssignedHero    { get; private set; }
        public                   ManaDefinition ManaDefinition    { get; private set; }

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            
            button.onClick.AddListener(OnClicked);
        }
        
        public virtual void SetManaType(ManaDefinition manaType)
        {
            ManaDefinition = manaType;
            animator.SetBool("IsManaVisible", manaType != null);

            if (manaType != null)
            {
                manaTypeIcon.sprite = manaType.UiIcon;
                // The icon is reset to native size before scaling, so repeated calls do not
                // compound; a 100×100 sprite ends at 57×57.
                manaTypeIcon.SetNativeSize();
                manaTypeIcon.rectTransform.sizeDelta *= manaIconScale;
            }
        }
        
        public virtual void SetHero(Character hero)
        {
            // A new preview is instantiated only when the hero changes. hero must not be null
            // because its definition is read.
            if (hero != AssignedHero)
            {
                AssignedHero = hero;
                
                UICharacter characterPrefab = Instantiate(hero.CharacterDefinition.UiPrefab);
                heroAnchor.SetHero(characterPrefab, -1f);
                SetFilled(true);
            }
        }

        public virtual void ClearSlot()
        {
            AssignedHero = null;
            heroAnchor.DestroyHero();
            SetFilled(false);
        }

        public void SetSlotActive(bool isSlotActive)
        {
            SlotActive = isSlotActive;
            animator.SetBool("IsEnabled", isSlotActive);

            // Deactivating also disables the button, but activating does not make the slot
            // selectable again. The owner does that, as QuestSlotListWidget does in
            // UpdateSupportSlotsInteractable.
            if (!isSlotActive)
            {
                SetSelectable(false);
            }
        }

        public void SetSelected(bool isSelected)
        {
            animator.SetBool("IsSelected", isSelected);
        }

        public void SetSelectable(bool isSelectable)
        {
            // The button and the animator are updated together, so clickability and visuals match.
            button.interactable = isSelectable;
            animator.SetBool("IsSelectable", isSelectable);
        }

        private void SetFilled(bool isFilled)
        {
            animator.SetBool("IsFilled", isFilled);
        }

        private void OnClicked()
        {
            ClickCallback.TryInvoke();
        }
    }
}
