/*
 * Base for Unity assets that each turn their configured data into an ITokenEffect through
 * GetEffect.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    public abstract class ATokenEffectDefinition : ScriptableObject
    {
        public abstract ITokenEffect GetEffect();
    }
}
