/*
 * Manages the fixed row of quest slot widgets; index 0 is the main slot and the rest are support
 * slots. SetSlots activates as many widgets as there are QuestSlots and copies each slot's mana
 * type and hero; the remaining widgets are deactivated. UpdateSelectedSlot places, moves or
 * removes a hero relative to the selected slot. After each change, support slots become selectable
 * only while the list is interactable and the main slot holds a hero. CreateSlotList and
 * GetAssignedHeroes read the state back from the first activeQuestSlotCount widgets.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class QuestSlotListWidget : AWidget
    {
        [SerializeField]                            private List<QuestHeroSlotWidget> slots;
        
        public                                      QuestHeroSlotWidget               SelectedSlot { get; private set; }

        /// <summary>
        /// Compares by reference with the first serialized widget, which the whole class treats as
        /// the main slot.
        /// </summary>
        public                                      bool                              IsMainSlotSelected => SelectedSlot == slots[0];

        /// <summary>
        /// Set by the last SetSlots call; it limits the reads in GetAssignedHeroes and
        /// CreateSlotList.
        /// </summary>
        private                                     int                               activeQuestSlotCount;
        private                                     bool                              interactable;
        public event Action                         OnSlotSelected;


        protected override void InitializeWidget()
        {
            base.InitializeWidget();

            for (int i = 0; i < slots.Count; i++)
            {
                QuestHeroSlotWidget slot = slots[i];
                slot.ClickCallback = () => OnSlotClicked(slot);
            }

            // The main slot starts selected and selectable; support slots follow from
            // UpdateSupportSlotsInteractable.
            SelectedSlot = slots[0];
            SelectedSlot.SetSelectable(true);
            SelectedSlot.SetSelected(true);

            // interactable starts as false, so this call passes the change check and actually
            // applies the state.
            SetInteractable(true);
            UpdateSupportSlotsInteractable();
        }

        public Character GetMainHero()
        {
            return slots[0].AssignedHero;
        }
        
        public void SetInteractable(bool interactable)
        {
            if(interactable != this.interactable)
            {
                this.interactable     = interactable;
                slots[0].SetSelectable(interactable);
                UpdateSupportSlotsInteractable();
            }
        }

        public float GetTotalSupportBonus()
        {
            float totalBonus = 0;
            // Starts at 1 to skip the main slot. The level bonuses of active, filled support slots
            // are summed and scaled to a percentage; for example, bonuses of 0.05 and 0.1 give 15.
            for(int i = 1; i < slots.Count; i++)
            {
                QuestHeroSlotWidget slot = slots[i];
                if(slot.SlotActive && slot.AssignedHero != null)
                {
                    totalBonus += SuperSpellTypes.GetSupportSlotBonus((int)slot.AssignedHero.Level);
                }
            }

            return totalBonus * 100f;
        }

        public bool IsMainSlotFilled()
        {
            return slots[0].AssignedHero != null;
        }

        public void SetSlots(List<QuestSlot> questSlots)
        {
            activeQuestSlotCount = questSlots.Count;

            for (int i = 0; i < slots.Count; i++)
            {
                QuestHeroSlotWidget slot = slots[i];

                if (i < questSlots.Count)
                {
                    slot.SetSlotActive(true);
                    
                    QuestSlot questSlot = questSlots[i];
                    slot.SetSlotActive(true);
                    slot.SetManaType(questSlot.ManaType);

                    if (questSlot.AssignedHero != null)
                    {
                        slot.SetHero(questSlot.AssignedHero);
                    }
                    else
                    {
                        slot.ClearSlot();
                    }
                }
                else
                {
                    slot.SetSlotActive(false);
                    slot.SetManaType(null);
                }
            }
            UpdateSupportSlotsInteractable();
        }

        public bool UpdateSelectedSlot(Character hero)
        {
            QuestHeroSlotWidget currentSlot = GetSlotByHero(hero);
            bool                setSelectableNext = true;

            // Choosing the hero that is already in the selected slot empties that slot and returns
            // false when it is a support slot; in the main slot nothing changes and true is
            // returned.
            if (currentSlot == SelectedSlot)
            {
                if (!IsMainSlotSelected)
                {
                    SelectedSlot.ClearSlot();
                    setSelectableNext = false;
                }
            }
            else
            {
                // Otherwise the hero goes into the selected slot and its previous slot, if any, is
                // emptied, so the hero moves rather than appearing twice. Moving the main hero to
                // a support slot empties the main slot, which then makes the support slots
                // unselectable.
                SelectedSlot.SetHero(hero);

                if (currentSlot != null)
                {
                    currentSlot.ClearSlot();
                }
            }

            UpdateSupportSlotsInteractable();
            return setSelectableNext;
        }

        public void SelectMainSlot()
        {
            SelectSlot(0);
        }

        public void SelectSlot(int index)
        {
            // Indices out of range are ignored.
            if (index >= 0 && index < slots.Count)
            {
                SelectSlot(slots[index]);
            }
        }

        public void SelectSlot(QuestHeroSlotWidget slot)
        {
            // OnSlotSelected is raised only when the selection actually changes.
            if (slot != SelectedSlot)
            {
                SelectedSlot.SetSelected(false);
                SelectedSlot = slot;
                SelectedSlot.SetSelected(true);
                OnSlotSelected.TryInvoke();
            }
        }

        public List<Character> GetAssignedHeroes()
        {
            // Empty active slots add null entries, so each index matches its slot widget.
            List<Character> heroes = new List<Character>(slots.Count);

            for (int i = 0; i < activeQuestSlotCount; i++)
            {
                heroes.Add(slots[i].AssignedHero);
            }

            return heroes;
        }

        public List<QuestSlot> CreateSlotList()
        {
            List<QuestSlot> questSlots = new List<QuestSlot>(activeQuestSlotCount);

            for (int i = 0; i < activeQuestSlotCount; i++)
            {
                QuestHeroSlotWidget slotWidget = slots[i];
                ManaDefinition      manaType   = slotWidget.ManaDefinition;
                // Index 0 becomes the main slot, the same convention QuestSlotAutoFillGenerator
                // relies on through slots[0].
                bool                isMainSlot = i == 0;

                questSlots.Add(new QuestSlot(manaType, isMainSlot)
                {
                    AssignedHero = slotWidget.AssignedHero
                });
            }

            return questSlots;
        }
        
        private QuestHeroSlotWidget GetSlotByHero(Character hero)
        {
            foreach (QuestHeroSlotWidget slot in slots)
            {
                if (slot.AssignedHero == hero)
                {
                    return slot;
                }
            }

            return null;
        }

        private void OnSlotClicked(QuestHeroSlotWidget slot)
        {
            SelectSlot(slot);
        }

        private void UpdateSupportSlotsInteractable()
        {
            // A support slot is selectable only when the list is interactable, the main slot is
            // filled and that slot is active.
            bool enableSupportSlots = interactable && IsMainSlotFilled();
            for(int i = 1; i < slots.Count; i++)
            {
                QuestHeroSlotWidget widget = slots[i];
                widget.SetSelectable(enableSupportSlots && widget.SlotActive);
            }
        }
    }
}
