/*
 * Unity asset with no settings whose GetEffect wraps a new NegateHealModifier in a new
 * HealEffectModifierTokenEffect.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.HealEffectModifiers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    [CreateAssetMenu(fileName = "TokenEffect_NegateHeal", menuName = "SuperSpellSaga/Tokens/Effects/Negate Heal", order = 1)]
    public class NegateHealEffectTokenEffectDefinition : ATokenEffectDefinition
    {
        override public ITokenEffect GetEffect( )
        {
            // Because there are no fields, every effect built here is configured identically.
            return new HealEffectModifierTokenEffect( new NegateHealModifier( ) );
        }
    }
}
