/*
 * Serializable entry linking a details category to a localized text value and an optional
 * detailed-information asset for a secondary effect, all read-only.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
    [Serializable]
    public class SpellSecondaryEffectDetailsEntry
    {
        public SpellDetailsCategoryDefinition Category => category;
        public LocalizedSpellText Value => value;

        public ASpellDetailsDefinition DetailedInformation => detailedInformation;

        [SerializeField]
        private SpellDetailsCategoryDefinition category;

        [SerializeField]
        private LocalizedSpellText value;

        [SerializeField]
        private ASpellDetailsDefinition detailedInformation;
    }
}
