/*
 * Unity asset, filed under the spell-effect menu, that wraps a DivideSpellPowerModifier in a new
 * ModifySpellPowerTokenEffect each time GetEffect is called.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.SpellPowerModifiers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_DivideSpellPower", menuName = "SuperSpellSaga/Spells/Effects/Divide spell power", order = 1)]
    public class DivideSpellPowerTokenEffectDefinition : ATokenEffectDefinition
    {
        [SerializeField]
        private ObscuredInt divisor = ( ObscuredInt ) 2;

        override public ITokenEffect GetEffect( )
        {
            return new ModifySpellPowerTokenEffect( new DivideSpellPowerModifier( divisor ) );
        }
    }
}
