/*
 * Keeps four lookup tables from timing-related enums to integer values: cast speeds, status effect
 * durations, execution speeds and token lifetimes. The tables are edited as serialized
 * dictionaries and exposed as IDictionary. Callers get the asset's own dictionaries, so a write
 * through a property changes the shared asset. The units of the integers are not defined here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    [CreateAssetMenu(fileName = "SpellDurations", menuName = "SuperSpellSaga/Spells/Spell Durations", order = 1)]
    public class SpellDurationDefinitions : ScriptableObject
    {
        /// <summary>
        /// These empty closed subclasses exist so that Unity has concrete, non-generic dictionary
        /// types to serialize.
        /// </summary>
        [Serializable]
        public class CastSpeedLookUp : SerializableDictionary.impl.SerializedDictionary<ECastSpeeds, int> { }
        [Serializable]
        public class StatusEffectDurationLookUp : SerializableDictionary.impl.SerializedDictionary<EActiveSpellEffectDurations, int> { }
        [Serializable]
        public class ExecutionSpeedLookUp : SerializableDictionary.impl.SerializedDictionary<ESpellExecutionSpeeds, int> { }
        [Serializable]
        public class TokenLifeTimeLookUp : SerializableDictionary.impl.SerializedDictionary<ETokenLifeTimes, int> { }
        

        [SerializeField] private CastSpeedLookUp castSpeeds;
        [SerializeField] private StatusEffectDurationLookUp statusEffectDurations;
        [SerializeField] private ExecutionSpeedLookUp executionSpeeds;
        [SerializeField] private TokenLifeTimeLookUp tokenLifeTimes;

        /// <summary>
        /// Returns the serialized dictionary itself, not a copy.
        /// </summary>
        public IDictionary<ECastSpeeds, int> CastSpeeds => castSpeeds;

        public IDictionary<EActiveSpellEffectDurations, int> StatusEffectDurations => statusEffectDurations;

        public IDictionary<ESpellExecutionSpeeds, int> ExecutionSpeeds => executionSpeeds;

        public IDictionary<ETokenLifeTimes, int> TokenLifeTimes => tokenLifeTimes;
    }
}
