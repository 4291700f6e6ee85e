/*
 * Inspector-editable description of one tutorial grid entry. It holds its kind (spell, mana or
 * token), a column kept as an ObscuredInt, and a definition field for each kind. All values are
 * private serialized fields exposed through read-only properties. EntryType tells which of the
 * three definitions is meant for a given entry.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.VOs
{
    [Serializable]
    public class TutorialEntrySpawnVO
    {
        public enum EEntryTypes {
            Spell,
            Mana,
            Token
        }
        
        /// <summary>
        /// Only the definition that matches entryType is meant to be read; the other two may be
        /// left empty in the inspector.
        /// </summary>
        [SerializeField]
        private EEntryTypes entryType;
        [SerializeField]
        private ObscuredInt column;
        [SerializeField]
        private ManaDefinition mana;
        [SerializeField]
        private SpellDefinition spell;
        [SerializeField]
        private TokenDefinition token;

        public EEntryTypes EntryType
        {
            get { return entryType; }
        }

        public ObscuredInt Column
        {
            get { return column; }
        }

        public ManaDefinition Mana
        {
            get { return mana; }
        }

        /// <summary>
        /// Unlike the other properties, this does not return the stored field directly.
        /// </summary>
        public ISpellCard Spell
        {
            get
            {
                // Each read builds a new SimpleSpellCard around the serialized definition with 1
                // as its first argument, so callers never share a card instance.
                return new SimpleSpellCard(1, spell);
            }
        }
        
        public TokenDefinition Token
        {
            get { return token; }
        }
        
        /// <summary>
        /// Nested value with only a public column and no kind or definition.
        /// </summary>
        public class TutorialTokenSpawnVO
        {
            public ObscuredInt Column;
        }
    }
}
