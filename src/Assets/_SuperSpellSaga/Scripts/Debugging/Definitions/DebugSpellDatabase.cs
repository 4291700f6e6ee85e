using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Debugging.Definitions
{
    /// <summary>
    /// Asset listing the mana types, spells and tokens that the debug spell spawner offers.
    /// </summary>
    public class DebugSpellDatabase : ScriptableObject
    {
        public List<ManaDefinition> ManaTypes;
        public List<SpellDefinition> Spells;
        public List<TokenDefinition> Tokens;
    }
}
