/*
 * Serializable spell text set in the Unity inspector: a name plus three lists holding detail
 * entries, secondary-effect entries and upgrade entries, each exposed through a get-only property.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    [Serializable]
    public class SpellDescriptionDefinition
    {
        [SerializeField]
        private string name;
        [SerializeField]
        private List<SpellDetailsEntry> detailEntries;

        [SerializeField]
        private List<SpellSecondaryEffectDetailsEntry> secondaryEffectDetailEntries;

        [SerializeField]
        private List<SpellUpgradeDetailEntry> upgradeDetails;

        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// This getter and the two list getters below return the serialized list itself, not a
        /// copy, so a caller that adds or removes entries changes this definition's data for every
        /// other reader.
        /// </summary>
        public List<SpellDetailsEntry> DetailEntries
        {
            get
            {
                return detailEntries;
            }
        }

        public List<SpellSecondaryEffectDetailsEntry> SecondaryEffectDetailEntries
        {
            get
            {
                return secondaryEffectDetailEntries;
            }
        }

        public List<SpellUpgradeDetailEntry> UpgradeDetails
        {
            get
            {
                return upgradeDetails;
            }
        }
    }
}
