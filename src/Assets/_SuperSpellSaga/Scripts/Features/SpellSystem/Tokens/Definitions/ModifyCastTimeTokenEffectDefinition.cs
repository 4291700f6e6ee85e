/*
 * Unity asset that hands its tick modifier and reset flag to a new CastSpeedModifierTokenEffect on
 * each GetEffect call.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.CastSpeedModifier;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    [CreateAssetMenu(fileName = "TokenEffect_CastTimeModify", menuName = "SuperSpellSaga/Tokens/Effects/Modify cast time", order = 1)]
    public class ModifyCastTimeTokenEffectDefinition : ATokenEffectDefinition
    {
        [SerializeField]
        private ObscuredInt tickModifier;
        
        [SerializeField]
        private ObscuredBool doResetTokenTimerOnCast;

        override public ITokenEffect GetEffect( )
        {
            return new CastSpeedModifierTokenEffect( this.tickModifier, this.doResetTokenTimerOnCast );
        }
    }
}
