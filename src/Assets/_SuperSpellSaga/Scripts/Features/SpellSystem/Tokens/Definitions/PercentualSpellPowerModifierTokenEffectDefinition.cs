/*
 * Unity asset that wraps the inspector-set multiplier in a MultiplierSpellPowerModifier inside a
 * new SpellPowerModifierTokenEffect on each GetEffect call.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    [CreateAssetMenu(fileName = "TokenEffect_PercentualSpellPowerModifier", menuName = "SuperSpellSaga/Tokens/Effects/Modify spell power percentually", order = 1)]
    public class PercentualSpellPowerModifierTokenEffectDefinition : ATokenEffectDefinition
    {
        [SerializeField]
        private ObscuredInt multiplier;
        
        override public ITokenEffect GetEffect( )
        {
            // The effect type here is SpellPowerModifierTokenEffect, a different type from the
            // ModifySpellPowerTokenEffect used by the divide asset.
            return new SpellPowerModifierTokenEffect( new MultiplierSpellPowerModifier( this.multiplier ) );
        }
    }
}
