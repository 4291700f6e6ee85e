/*
 * Builds a player's spell deck from a tree definition. Each deck rule expands into Count slots of
 * its category, and the slots are sorted by category. Each defined spell is wrapped in a SpellVO,
 * and spells with a valid default slot index are unlocked and placed there. ActivateSpell,
 * ReplaceSpell and UpdateSpell keep two references in step: a slot's Spell and that spell's
 * SlotIndex, with -1 meaning not slotted. The Serializer writes the tree id and every spell.
 * Reading rebuilds the tree from its definition and then applies each saved spell through
 * UpdateSpell.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using CodeStage.AntiCheat.ObscuredTypes;

    using Common.Api;

    using Common.CardDeck;

    using Common.Definitions;

    using Common.VOs;

    using Features.Characters.Models;

    using GameUtilities.Communication.Registries.impl;

    using Galbezo.Scripts.Logger;

    using Services;

    using UnityEngine;

    using UnityUtilities.Persistence.Serializers.api;

    public class SpellTreeVO
    {
        /// <summary>
        /// Positions in this list are the slot indexes stored in SpellVO.SlotIndex and in the
        /// definitions' DefaultSlotIndex.
        /// </summary>
        public readonly List<DeckSlot> DeckSlots;

        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(SpellTreeVO));

        public SpellTreeVO(SpellTreeDefinition spellTreeDefinition)
        {
            this.SpellTreeDefinition = spellTreeDefinition;
            this.SpellList = new List<SpellVO>();

            // The capacity is only a hint. The real slot count is the sum of the rule Counts; for
            // example, rules (A,2) and (B,1) give 3 slots.
            this.DeckSlots = new List<DeckSlot>(spellTreeDefinition.DeckRules.Count);

            foreach (SpellCategoryRule spellCategoryRule in spellTreeDefinition.DeckRules)
            {
                for (int i = 0; i < spellCategoryRule.Count; ++i)
                {
                    this.DeckSlots.Add(new DeckSlot(spellCategoryRule.category));
                }
            }

            // The slots are sorted by category, so DefaultSlotIndex refers to the sorted order.
            // For example, rules (B,1) and (A,2), where A sorts first, give the slots A, A, B.
            this.DeckSlots.Sort(this.SortDeckSlots);

            foreach (SpellTreeSpell spellTreeSpell in this.SpellTreeDefinition.Spells)
            {
                // An entry with no spell is logged and left out of SpellList entirely.
                if (spellTreeSpell.Spell == null)
                {
                    Debug.LogError("Missing Spell in: " + spellTreeDefinition.name);
                    continue;
                }

                SpellVO spellVO = new SpellVO("-1", spellTreeSpell);
                spellVO.Owner = this;

                // Only spells whose default index falls inside the deck are unlocked and placed
                // here. Any other spell keeps the SlotIndex set by its constructor.
                if (this.IsValidSlotIndex(spellTreeSpell.DefaultSlotIndex))
                {
                    spellVO.UnlockSpell();
                    this.DeckSlots[spellTreeSpell.DefaultSlotIndex].Spell = spellVO;
                    spellVO.SlotIndex = spellTreeSpell.DefaultSlotIndex;
                }

                this.SpellList.Add(spellVO);
            }
        }

        public Character Owner { get; set; }

        public SpellTreeDefinition SpellTreeDefinition { get; set; }

        public List<SpellVO> SpellList { get; set; }

        public int DeckSlotCount
        {
            get
            {
                return this.DeckSlots.Count;
            }
        }

        private int SortDeckSlots(DeckSlot slotA, DeckSlot slotB)
        {
            return slotA.Category.CompareTo(slotB.Category);
        }

        public SpellVO GetSpell(EffectSystem.VOs.SpellDefinition spell)
        {
            // This returns the first spell whose definition Id matches, or null when none does.
            return this.SpellList.Find(spellDef => spell.Id == spellDef.SpellDefinition.Id);
        }

        public SpellVO GetSpell(string spellId)
        {
            return this.SpellList.Find(spellDef => spellId.Equals(spellDef.Id));
        }

        public SpellVO GetSpell(int spellDefinitionId)
        {
            // This matches on the slot definition id, not the spell definition Id.
            return this.SpellList.Find(spellSlot => spellSlot.SpellSlotDefinitionId == spellDefinitionId);
        }

        /// <summary>
        /// Spells are added in slot order, and an empty slot adds its null Spell to the deck.
        /// </summary>
        public ISpellCardDeck GetCardDeck()
        {
            SpellCardDeck newDeck = new SpellCardDeck();

            foreach (DeckSlot slot in this.DeckSlots)
            {
                newDeck.Add(slot.Spell);
            }

            return newDeck;
        }

        /// <summary>
        /// The new spell takes the replaced spell's slot, but only if ActivateSpell accepts it. A
        /// newSpell that already sits in another slot is refused.
        /// </summary>
        public ObscuredBool ReplaceSpell(SpellVO spellToReplace, SpellVO newSpell)
        {
            if (this.IsValidSlotIndex(spellToReplace.SlotIndex))
            {
                return this.ActivateSpell(spellToReplace.SlotIndex, newSpell);
            }

            return false;
        }

        /// <summary>
        /// To be placed, the spell must be unlocked and belong to this tree, and the slot index
        /// must be in range. If the spell is already slotted, the call succeeds only when it
        /// already occupies this exact slot; spells are never moved between slots. Otherwise the
        /// slot's category must equal the spell's category. Example: placing an unslotted spell
        /// into slot 2 sets the previous occupant's SlotIndex to -1.
        /// </summary>
        public ObscuredBool ActivateSpell(int slotIndex, SpellVO spell)
        {
            if (!this.IsValidSlotIndex(slotIndex))
            {
                LOGGER.LogWarning("IsValidSlotIndex(slotIndex) == false");
                return false;
            }
            else if (spell.IsLocked() || !this.IsSpellBelongingToSpellTree(spell))
            {
                LOGGER.LogWarning("spell.IsLocked() || IsSpellBelongingToSpellTree(spell) == false");
                return false;
            }

            DeckSlot slot = this.DeckSlots[slotIndex];

            if (this.IsValidSlotIndex(spell.SlotIndex))
            {
                if (spell.SlotIndex == slotIndex && slot.Spell == spell)
                {
                    return true;
                }
                else
                {
                    LOGGER.LogWarning("(spell.SlotIndex == slotIndex && slot.Spell == spell)");
                    return false;
                }
            }
            else if (slot.Category != spell.SpellDefinition.Category)
            {
                return false;
            }

            if (slot.Spell != null)
            {
                slot.Spell.SlotIndex = -1;
            }

            slot.Spell = spell;
            spell.SlotIndex = slotIndex;
            return true;
        }

        public SpellVO GetActiveSpell(int slotIndex)
        {
            if (this.IsValidSlotIndex(slotIndex))
            {
                return this.DeckSlots[slotIndex].Spell;
            }

            return null;
        }

        /// <summary>
        /// Valid indexes run from 0 to DeckSlotCount - 1, so -1 always fails.
        /// </summary>
        public ObscuredBool IsValidSlotIndex(int index)
        {
            return index >= 0 && index < this.DeckSlotCount;
        }

        /// <summary>
        /// This finds this tree's spell with the same definition and copies the incoming state into
        /// it. It then places the spell in the slot it now claims, or sets its SlotIndex to -1 when
        /// the slot's category differs. It returns false only when the definition is not in this
        /// tree. Unlike ActivateSpell, it does not check whether the spell is locked.
        /// </summary>
        public bool UpdateSpell(SpellVO newSpell)
        {
            SpellVO spell = this.GetSpell(newSpell.SpellDefinition);

            if (spell == null)
            {
                Debug.LogWarning("Spell does not exist in SpellTree anymore: Spell " + newSpell.SpellDefinition.name);
                return false;
            }

            spell.UpdateSpell(newSpell);

            if (this.IsValidSlotIndex(spell.SlotIndex))
            {
                var slot = this.DeckSlots[spell.SlotIndex];

                if (spell.SpellDefinition.Category == slot.Category)
                {
                    // An occupant is cleared only when it still claims this slot, so the two
                    // references stay consistent.
                    if (slot.Spell != null && slot.Spell != spell && slot.Spell.SlotIndex == spell.SlotIndex)
                    {
                        slot.Spell.SlotIndex = -1;
                    }

                    slot.Spell = spell;
                }
                else
                {
                    LOGGER.LogError("Tried to put spell '{0}' with category '{1}' in slot '{2}' with category '{3}'!", spell.SpellDefinition, spell.SpellDefinition.Category, spell.SlotIndex, slot.Category);
                    spell.SlotIndex = -1;
                }
            }

            return true;
        }

        /// <summary>
        /// This counts spells that have a next level and enough spell points to reach it.
        /// </summary>
        public int GetSpellUpgradeCount()
        {
            int upgradeCount = 0;

            foreach (var spell in this.SpellList)
            {
                if (spell.HasNextLevel() && spell.HasEnoughSpellPointsForUpgrade())
                {
                    upgradeCount++;
                }
            }

            return upgradeCount;
        }

        private bool IsSpellBelongingToSpellTree(SpellVO spell)
        {
            return this.SpellList.Contains(spell);
        }

        public class Serializer : ISerializer<SpellTreeVO>
        {
            private readonly SpellTreeDatabaseService spellTreeDatabase;

            public Serializer()
            {
                this.spellTreeDatabase = GlobalContext.GetService<SpellTreeDatabaseService>();
            }

            /// <summary>
            /// The layout is: tree id, spell count, then each spell written by a SpellVO.Serializer
            /// bound to this definition.
            /// </summary>
            public void Serialize(BinaryWriter writer, SpellTreeVO value)
            {
                writer.Write(value.SpellTreeDefinition.Id);

                writer.Write(value.SpellList.Count);

                SpellVO.Serializer spellSerializer = new SpellVO.Serializer(value.SpellTreeDefinition);

                foreach (SpellVO spell in value.SpellList)
                {
                    spellSerializer.Serialize(writer, spell);
                }
            }

            public SpellTreeVO Deserialize(BinaryReader reader)
            {
                ObscuredInt spellTreeId = reader.ReadInt32();
                int spellSlotCount = reader.ReadInt32();

                SpellTreeDefinition spellTree = this.spellTreeDatabase.GetSpellTree(spellTreeId);
                SpellVO.Serializer spellSerializer = new SpellVO.Serializer(spellTree);

                if (spellTree == null)
                {
                    Debug.LogWarning("Spell Tree does not exist anymore!");
                    // The entries are still read for a missing tree so that the reader moves past
                    // them and any data that follows is read from the right position.
                    for (int i = 0; i < spellSlotCount; ++i)
                    {
                        spellSerializer.Deserialize(reader);
                    }

                    return null;
                }

                // The fresh tree gives the definition's defaults, and saved spells are then
                // applied on top. Null entries are skipped, and spells whose definition is not in
                // the tree are rejected by UpdateSpell.
                SpellTreeVO newSpellTree = new SpellTreeVO(spellTree);

                for (int i = 0; i < spellSlotCount; ++i)
                {
                    SpellVO spellSlotVO = spellSerializer.Deserialize(reader);

                    if (spellSlotVO != null)
                    {
                        newSpellTree.UpdateSpell(spellSlotVO);
                    }
                }

                return newSpellTree;
            }
        }
    }
}
