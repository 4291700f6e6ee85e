/*
 * Stores a spell's classification data for content authoring: branch, spell type, projectile
 * count, execution speed, secondary effects, whole-target flag, mastery level and a value per
 * school. Most values are plain read-only properties over serialized fields. Only the school
 * values go through a lookup that falls back to zero. Unity stores enum fields by their integer
 * value. Inserting or reordering members in the implicitly numbered enums here therefore changes
 * what existing assets mean.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
    [CreateAssetMenu(fileName = "SpellMetaInfo_", menuName = "SuperSpellSaga/Spells/Meta Info", order = 1)]
    public class SpellMetaInfoDefinition : ScriptableObject
    {
        /// <summary>
        /// Implicitly numbered; Undefined is 0, so it is the value an unset serialized field holds.
        /// </summary>
        public enum Type {  Undefined, BasicTool, 
                            Specialized, Signature }
        public enum ESpellType { UNKNOWN, PROJECTILE, HEAL, SHIELD, ACTIVE, DAMAGE_OVER_TIME, NON_DMG_PROJECTILE }

        /// <summary>
        /// Each member's value is its position, so any new effect must be appended after
        /// CREATE_RANDOM_MANA to keep existing assets pointing at the same effects.
        /// </summary>
        public enum SecondaryEffect
        {
            UNDEFINED,
            CREATE_TOKEN_BLEED,
            DELETE_ELEMENT,
            CREATE_SPELL_BASIC,
            CREATE_SPELL_ADVANCED,
            CREATE_SPELL_ELITE,
            CREATE_SPELL_ULTIMATE,
            CREATE_SPELL_RANDOM,
            CREATE_SPECIFIC_MANA,
            DELETE_SPECIFIC_MANA,
            DISCHARGE_SPELLBAR_CHARGE,
            SPECIAL_POSITIVE,
            SPECIAL_NEGATIVE,
            CREATE_TOKEN_RAGE,
            CREATE_TOKEN_FURY,
            DESTROY_SHIELD_CARD,
            DELETE_TOKEN,
            DELETE_DEBUFF,
            OPTIMIZE_MANA,
            ACTIVE_BREAK_ALWAYS,
            HEAL,
            CREATE_ELEMENT,
            CREATE_TOKEN_IMMORTALITY,
            CREATE_TOKEN_STUNNED,
            CREATE_TOKEN_WEAKNESS,
            CREATE_TOKEN_STRENGTH,
            CREATE_DEBUFF,
            CREATE_TOKEN_BLINDNESS,
            CHARGE_SPELLBAR,
            BREAK_ACTIVE_SHIELD,
            SPAWN_MANA_AT_LOCATION,
            DEAL_DAMAGE,
            DESTROY_SPELL_CARD,
            DESTROY_ATTACK_SPELL_CARD,
            CREATE_TOKEN_HEAT,
            DUPLICATE_MATCH_DOUBLE,
            CREATE_SICKNESS_TOKEN,
            SPELLBREAKER_BONUS,
            CREATE_RANDOM_MANA
        }
        /// <summary>
        /// Explicit numbers keep assets stable; 0 means no mastery has been set.
        /// </summary>
        public enum MasteryLevel
        {
            Undefined = 0,
            Novice = 1,
            Adept = 2,
            Expert = 3,
            Master = 4
        }
        /// <summary>
        /// A closed, non-generic subclass gives Unity a concrete dictionary type to serialize,
        /// mapping each school to an integer value.
        /// </summary>
        [Serializable]
        private class StatusEffectDurationLookUp : SerializableDictionary.impl.SerializedDictionary<ESpellMetaInfoSchool, ObscuredInt> { }
        /// <summary>
        /// Describes one secondary effect of the spell. Chance and BreakValueFactor start at 1 and
        /// Count starts at 0 for instances created by this initializer.
        /// </summary>
        [Serializable]
        public class SecondaryEffectInfo
        {
            public SecondaryEffect Effect;
            public ObscuredInt Count;
            public ObscuredFloat Chance = 1f;
            public ObscuredBool TargetsOpponent;
            public ObscuredFloat BreakValueFactor = 1f;
        }
        [SerializeField] [TextArea(3, 6)]
        private string info;
        [SerializeField]
        private ESpellMetaInfoBranch branch;
        [SerializeField]
        private ESpellType spellType;
        /// <summary>
        /// Defaults to one projectile.
        /// </summary>
        [SerializeField]
        private ObscuredInt projectileCount = 1;
        [SerializeField]
        private ESpellExecutionSpeeds speed = ESpellExecutionSpeeds.Normal;
        [SerializeField]
        private SecondaryEffectInfo[] secondaryEffects;
        [SerializeField]
        private ObscuredBool targetsAll = false;
        [SerializeField]
        private MasteryLevel mastery;
        [SerializeField]
        private Type type;
        /// <summary>
        /// Created at construction so that it is not null before Unity deserializes; schools absent
        /// from the asset read as 0 through GetSchoolAssignement.
        /// </summary>
        [SerializeField]
        private StatusEffectDurationLookUp schools = new StatusEffectDurationLookUp();


        /// <summary>
        /// Checks ContainsKey before indexing so that a missing school gives 0 rather than an
        /// indexer lookup.
        /// </summary>
        public ObscuredInt GetSchoolAssignement(ESpellMetaInfoSchool school)
        {
            if (schools.ContainsKey(school))
            {
                return schools[school];
            }

            return 0;
        }
        public ESpellMetaInfoBranch Branch => branch;
        public ESpellType SpellType => spellType;
        public ObscuredInt ProjectileCount => projectileCount;
        public ESpellExecutionSpeeds Speed => speed;

        /// <summary>
        /// Returns the serialized array itself, so a change made by a caller also changes the
        /// asset's data.
        /// </summary>
        public SecondaryEffectInfo[] SecondaryEffects => secondaryEffects;
        public ObscuredBool TargetsAll => targetsAll;

        public MasteryLevel Mastery => mastery;
    }
}
