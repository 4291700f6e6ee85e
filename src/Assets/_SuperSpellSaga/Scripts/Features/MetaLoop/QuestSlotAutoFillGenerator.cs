/*
 * Fills quest slots with the player's heroes in random order, choosing for each slot the
 * highest-level hero whose spell tree has the slot's mana type. If every slot is already filled,
 * all are cleared and refilled; otherwise filled slots are kept and only empty ones are filled.
 * Heroes that are locked, already in a slot, or on a running quest are skipped. Index 0 of the
 * slot list is treated as the main slot.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using GameUtilities.Common.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class QuestSlotAutoFillGenerator
    {
        public void AutoFill(List<Character> playerHeroes, List<QuestSlot> slots)
        {
            List<QuestSlot> assignableSlots = SelectAndClearSlots(slots);
            List<Character> availableHeroes = new List<Character>(playerHeroes.Count);

            foreach (Character playerHero in playerHeroes)
            {
                if (playerHero.IsLocked() || IsAssignedToSlot(playerHero, slots))
                {
                    continue;
                }

                if (playerHero.RunningQuest != null && playerHero.RunningQuest.GetState() == MapReward.ERewardStates.Running)
                {
                    continue;
                }
                
                availableHeroes.Add(playerHero);
            }

            Randomizer<QuestSlot> slotRandomizer = new Randomizer<QuestSlot>(assignableSlots);

            while (slotRandomizer.ItemCount > 0 && availableHeroes.Count > 0)
            {
                QuestSlot slot = slotRandomizer.GetRandomAndRemove();
                
                // Keeps the last free hero for the main slot. While the main slot is empty, a
                // support slot drawn when at most one hero remains is skipped and not drawn again.
                // For example, with main and one support slot empty and one hero left, the hero
                // always ends in the main slot.
                if (slots[0].AssignedHero == null && slots[0] != slot && availableHeroes.Count <= 1)
                {
                    continue;
                }
                
                Character selectedHero = null;
                Randomizer<Character> characterRandomizer = new Randomizer<Character>(availableHeroes);

                while (characterRandomizer.ItemCount > 0)
                {
                    Character hero = characterRandomizer.GetRandomAndRemove();

                    if (slot.ManaType != null && !hero.SpellTree.SpellTreeDefinition.HasManaType(slot.ManaType))
                    {
                        continue;
                    }

                    // The comparison is strictly greater, so among heroes of equal level the first
                    // one drawn wins, which breaks ties at random. If no hero matches the mana
                    // type, the slot stays empty.
                    if (selectedHero == null || hero.Level > selectedHero.Level)
                    {
                        selectedHero = hero;
                    }
                }

                if (selectedHero != null)
                {
                    availableHeroes.Remove(selectedHero);
                    slot.AssignedHero = selectedHero;
                }
            }
        }

        private bool IsAssignedToSlot(Character playerHero, List<QuestSlot> slots)
        {
            foreach (QuestSlot slot in slots)
            {
                if (slot.AssignedHero == playerHero)
                {
                    return true;
                }
            }

            return false;
        }

        private List<QuestSlot> SelectAndClearSlots(List<QuestSlot> slots)
        {
            // Works on a copy, so removing filled slots leaves the caller's list intact.
            List<QuestSlot> selectedSlots = new List<QuestSlot>(slots);

            if (IsSlotListFull(selectedSlots))
            {
                foreach (QuestSlot slot in slots)
                {
                    slot.AssignedHero = null;
                }
                
                return selectedSlots;
            }

            int i = selectedSlots.Count;

            while (i --> 0)
            {
                if (selectedSlots[i].AssignedHero != null)
                {
                    selectedSlots.RemoveAt(i);
                }
            }
            
            return selectedSlots;
        }

        private bool IsSlotListFull(List<QuestSlot> selectedSlots)
        {
            foreach (QuestSlot slot in selectedSlots)
            {
                if (slot.AssignedHero == null)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
