/*
 * Character asset holding a serialized branch order and a per-school integer lookup.
 * GetSchoolAssignement reads that lookup and falls back to zero for any school that has no entry.
 */
using SerializableDictionary.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Serialization;
using System;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
    [CreateAssetMenu(fileName = "CharacterMetaInfoDefinition_", menuName = "SuperSpellSaga/Characters/CharacterMetaInfoDefinition", order = 1)]
    public class CharacterMetaInfoDefinition : ScriptableObject
    {
        /// <summary>
        /// A concrete, Serializable subclass gives the inspector a non-generic type to serialize
        /// for the Schools field.
        /// </summary>
        [Serializable]
        public class CharacterMetaInfoSchoolLookup : SerializedDictionary<ESpellMetaInfoSchool, ObscuredInt> { }

        [SerializeField]
        public ESpellMetaInfoBranch[] BranchOrder;

        [SerializeField]
        public CharacterMetaInfoSchoolLookup Schools = new CharacterMetaInfoSchoolLookup();

        /// <summary>
        /// Checks ContainsKey before using the indexer, so a school missing from the asset returns
        /// 0 instead of reaching the indexer.
        /// </summary>
        public ObscuredInt GetSchoolAssignement(ESpellMetaInfoSchool school)
        {
            if (Schools.ContainsKey(school))
            {
                return Schools[school];
            }
            return 0;
        }
    }
}
