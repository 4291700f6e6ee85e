/*
 * Holds one player's state for a single spell slot in a spell tree: unlock level, banked and paid
 * spell points, and equipped slot index. Level 0 means locked. A spell at level L reads its next
 * upgrade cost from index L-1 of the category's UpgradeCosts, and upgrading moves that cost from
 * SpellPoints to PaidSpellPoints. The nested Serializer writes five ints and rebuilds the value
 * against a spell tree definition.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using Galbezo.Scripts.Logger;
using System.IO;
using UnityEngine;
using UnityUtilities.Extensions;
using UnityUtilities.Persistence.Serializers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs
{
    public class SpellVO : ISpellCard
    {
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(SpellVO));

        /// <summary>
        /// Binary layout is slot definition id, paid points, spell points, level and slot index,
        /// each a 32-bit int; Deserialize reads them back in the same order.
        /// </summary>
        public class Serializer : ISerializer<SpellVO>
        {
            private readonly SpellTreeDefinition spellTreeDefinition;

            public Serializer(SpellTreeDefinition spellTreeDefinition)
            {
                this.spellTreeDefinition = spellTreeDefinition;
            }

            public void Serialize(BinaryWriter writer, SpellVO value)
            {
                writer.Write((int)value.SpellSlotDefinitionId);
                writer.Write((int)value.PaidSpellPoints);
                writer.Write((int)value.SpellPoints);
                writer.Write((int)value.Level);
                writer.Write((int)value.SlotIndex);
            }

            public SpellVO Deserialize(BinaryReader reader)
            {
                var slotId = reader.ReadInt32();

                // An id that cannot be resolved, whether no tree was given or the slot no longer
                // exists, still consumes the remaining four ints so the stream stays aligned for
                // the next record, then yields null.
                SpellTreeSpell definition = null;
                if (spellTreeDefinition != null)
                {
                    definition = spellTreeDefinition.GetSpellTreeSpell(slotId);
                }

                if (definition == null)
                {
                    Debug.LogWarning("Spell was deleted and does not exist anymore!");

                    reader.ReadInt32();
                    reader.ReadInt32();
                    reader.ReadInt32();
                    reader.ReadInt32();
                    return null;
                }

                // The id is not stored, so every deserialized spell gets an empty id.
                var result = new SpellVO(string.Empty, definition);
                result.PaidSpellPoints = reader.ReadInt32();
                result.SpellPoints = reader.ReadInt32();
                result.Level = reader.ReadInt32();
                result.SlotIndex = reader.ReadInt32();
                return result;
            }
        }

        public SpellTreeVO Owner { get; set; }

        public ObscuredString Id { get; private set; }

        public ObscuredInt SpellSlotDefinitionId
        {
            get { return SpellSlotDefinition.Id; }
        }

        public SpellTreeSpell SpellSlotDefinition { get; private set; }

        public SpellDefinition SpellDefinition
        {
            get { return SpellSlotDefinition.Spell; }
        }

        public ObscuredInt PaidSpellPoints { get; set; }

        public ObscuredInt SpellPoints { get; set; }

        public ObscuredInt Level { get; set; }

        private ObscuredInt slotIndex { get; set; }

        public ObscuredInt SlotIndex
        {
            get { return slotIndex; }
            set
            {
                slotIndex = value;
            }
        }

        public ObscuredBool IsActivated
        {
            // The constructor sets SlotIndex to -1, meaning not equipped; any index of 0 or more
            // counts as activated.
            get { return SlotIndex >= 0; }
        }

        public SpellVO(string id, SpellTreeSpell spellSlot)
        {
            Id = id;
            SpellSlotDefinition = spellSlot;

            Level = 0;
            SlotIndex = -1;
        }

        public void UpdateSpell(SpellVO other)
        {
            // Copies progress and slot but keeps this instance's slot definition and Owner.
            Id = other.Id;
            Level = other.Level;
            PaidSpellPoints = other.PaidSpellPoints;
            SpellPoints = other.SpellPoints;
            SlotIndex = other.SlotIndex;
        }

        public void UnlockSpell()
        {
            // IsLocked turns false only if the spell's start level is nonzero.
            Level = SpellDefinition.StartLevel;
        }

        public bool IsLocked()
        {
            return Level == 0;
        }

        public bool IsUnlockable()
        {
            ObscuredInt requiredLevel = SpellSlotDefinition.RequiredHeroLevel;
            // Owner is the spell tree and Owner.Owner its hero; both must be set.
            return requiredLevel <= Owner.Owner.Level;
        }

        public bool HasNextLevel()
        {
            // Example: at level 2 the next upgrade uses UpgradeCosts[1], so a next level exists
            // only while that index is inside the list.
            return SpellDefinition.Category.UpgradeCosts.IsIndexInRange(Level - 1);
        }

        public bool HasEnoughSpellPointsForUpgrade()
        {
            SpellUpgradeCost spellUpgradeCost = GetUpgradeCost();

            if (spellUpgradeCost == null)
            {
                return false;
            }

            return SpellPoints >= spellUpgradeCost.SpellPoints;
        }

        public SpellUpgradeCost GetUpgradeCost()
        {
            if (!HasNextLevel())
            {
                return null;
            }

            return SpellDefinition.Category.UpgradeCosts[Level - 1];
        }

        public SpellUpgradeCost GetUpgradeCost(int level)
        {
            // This overload accepts levels 1 through Count-1 and maps level L to
            // UpgradeCosts[L-1]; any other level yields null.
            if (level > 0 && level < SpellDefinition.Category.UpgradeCosts.Count)
            {
                return SpellDefinition.Category.UpgradeCosts[level - 1];
            }

            return null;
        }

        public float GetUpgradeProgress()
        {
            if (HasNextLevel())
            {
                var requiredSp = GetUpgradeCost().SpellPoints;
                var availableSp = SpellPoints;
                // Ratio of banked to required points, which exceeds 1 when more are held than
                // needed. Example: 30 of 40 gives 0.75.
                var progress = (float)availableSp / (float)requiredSp;
                return progress;
            }

            return 0f;
        }

        public void UpgradeSpell()
        {
            // Needs a next level, because GetUpgradeCost returns null at the last one. Example: 50
            // points against a cost of 40 leave 10 banked, add 40 to paid, and raise the level by
            // one.
            SpellUpgradeCost upgradeCost = GetUpgradeCost();

            PaidSpellPoints += upgradeCost.SpellPoints;
            SpellPoints -= upgradeCost.SpellPoints;

            Level += 1;
        }

        public ObscuredInt GetCalculatedPower()
        {
            return SpellDefinition.GetCalculatedPower(Level);
        }

        public bool Equals(ISpellCard other)
        {
            // Cards are equal when their spell definition ids match, whatever their level or slot.
            return SpellDefinition.Id == other.SpellDefinition.Id;
        }
    }
}
