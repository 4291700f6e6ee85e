/*
 * Three IDamageSource implementations tag a damage request with where it came from: a cheat, a
 * spell or a token. Each reports a fixed SourceType. The spell and token variants also carry the
 * definition that caused the damage, so consumers can look past the category when they need to.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.DamageSources
{
    public class CheatDamageSource : IDamageSource
    {
        public CheatDamageSource()
        {
        }

        public EDamageSourceTypes SourceType { get { return EDamageSourceTypes.Cheat; } }
    }

    public class SpellDamageSource : IDamageSource
    {
        /// <summary>
        /// DamageEffectComponent builds one of these for each hit, passing the cast's spell.
        /// </summary>
        public SpellDamageSource(SpellDefinition spellDefinition)
        {
            SpellDefinition = spellDefinition;
        }

        public EDamageSourceTypes SourceType { get { return EDamageSourceTypes.Spell; } }

        public SpellDefinition SpellDefinition { get; set; }
    }

    public class TokenDamageSource : IDamageSource
    {
        public TokenDamageSource(TokenDefinition tokenType)
        {
            TokenType = tokenType;
        }

        public EDamageSourceTypes SourceType { get { return EDamageSourceTypes.Token; } }

        public TokenDefinition TokenType { get; set; }
    }
}
