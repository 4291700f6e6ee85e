/*
 * Defines one spell as an asset: its category, description, sequence asset path, mana type, power
 * modifiers, charge calculation, meta tags, visuals, base power, cast speed, start level and meta
 * info. The power a spell has at a given level comes from GetCalculatedPower, which grows the base
 * power geometrically. That value never falls below a plus-one-per-level line. HasMeta checks the
 * spell's tags against one or several required tags.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UtilityTester.CardDeckSystem.api;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Random = UnityEngine.Random;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    [CreateAssetMenu(fileName = "SpellDefinition", menuName = "SuperSpellSaga/Spells/Spell", order = 1)]
    public class SpellDefinition : ADefinition, ICard
    {
        #region Fields

        [SerializeField] private SpellCategoryDefinition category;

        [SerializeField] private SpellDescriptionDefinition description;

        /// <summary>
        /// A public field whose value is returned by SequenceAssetPath.
        /// </summary>
        [SerializeField] public string sequenceAssetPath;

        [SerializeField] private ManaDefinition manaType;
        [SerializeField] private ASpellPowerModifierDefinition[] spellPowerModifiers;
        [SerializeField] private ASpellChargeCalculationDefinition spellChargeCalculation;

        [SerializeField] private List<EEffectMetaInformation> metaInformation;

        [SerializeField] private SpellVisualsDefinition visuals;

        [SerializeField] private ObscuredInt basePower = 1;

        [SerializeField] private ECastSpeeds castSpeed = ECastSpeeds.Normal;

        [SerializeField] private ObscuredInt startLevel = 1;
       [SerializeField] private SpellMetaInfoDefinition spellMetaInfo;
       [SerializeField] private ObscuredInt metaInfoSecondaryValue = 0;
        #endregion

        #region Methods

        public override string ToString()
        {
            return $"[SpellDefinition] {Description.Name}";
        }

        #endregion

        public SpellDescriptionDefinition Description => description;

        public SpellVisualsDefinition Visuals => visuals;

        public ManaDefinition ManaType => manaType;

        public SpellCategoryDefinition Category => category;

        public ECastSpeeds CastSpeed => castSpeed;

        public ObscuredInt BasePower => basePower;

        public ObscuredInt MetaInfoSecondaryValue => metaInfoSecondaryValue;

        public ObscuredInt StartLevel => startLevel;

        public List<EEffectMetaInformation> GetMetaInformation()
        {
            return metaInformation;
        }

        /// <summary>
        /// Returns true only if every required tag is in the list, which is a linear Contains for
        /// each tag. A null list gives false even for an empty requirement, and an empty
        /// requirement with a list gives true. The argument must not be null, because foreach
        /// enumerates it.
        /// </summary>
        public bool HasMeta(EEffectMetaInformation[] requiredMetaInformation)
        {
            if (metaInformation != null)
            {
                foreach (var requiredInformation in requiredMetaInformation)
                {
                    if (!metaInformation.Contains(requiredInformation))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Returns false when the asset has no tag list, rather than throwing.
        /// </summary>
        public bool HasMeta(EEffectMetaInformation requiredMetaInformation)
        {
            return metaInformation != null && metaInformation.Contains(requiredMetaInformation);
        }

        public string SequenceAssetPath => sequenceAssetPath;

        public ASpellChargeCalculationDefinition SpellChargeCalculation => spellChargeCalculation;

        public SpellMetaInfoDefinition SpellMetaInfo => spellMetaInfo;

        public ASpellPowerModifierDefinition[] PowerModifiers => spellPowerModifiers;

        /// <summary>
        /// A base power of 0 stays 0 at every level. At level 1 or below the base is returned
        /// unchanged. Above that the result is the larger of base*1.2^(level-1) and base+level-1,
        /// cut to an int. Base 10 at level 3 gives max(14.4, 12), which is 14. Base 1 at level 3
        /// gives max(1.44, 3), which is 3, so small bases still gain at least one per level.
        /// </summary>
        public static ObscuredInt GetCalculatedPower(ObscuredInt level, ObscuredInt basePower)
        {
            if (basePower == 0)
                return 0;

            if (level <= 1)
            {
                return basePower;
            }
            // The int cast applies to basePower only; the product is a float from Mathf.Pow.
            var superLinear = (int) basePower * Mathf.Pow(1.2f, level - 1);
            var linear = (level - 1 + basePower);
            return (int)Mathf.Max(superLinear, linear);
        }
        

        /// <summary>
        /// Same calculation, using this asset's serialized base power.
        /// </summary>
        public ObscuredInt GetCalculatedPower(ObscuredInt level)
        {
            return GetCalculatedPower(level,basePower);
        }
    }
}
