/*
 * Unity asset with no settings that returns a new ImmortalityTokenEffect every time GetEffect is
 * called.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl;
using UnityEngine;

[CreateAssetMenu(fileName = "TokenEffect_Immortality", menuName = "SuperSpellSaga/Tokens/Effects/Immortality", order = 1)]
public class ImmortalityTokenDefinition : ATokenEffectDefinition
{
    override public ITokenEffect GetEffect( )
    {
        return new ImmortalityTokenEffect( );
    }
}
