/*
 * Unity asset that wraps the inspector-set modifier value in a new ChargeBarModifierTokenEffect
 * whenever GetEffect is called.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.CastSpeedModifier;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    [CreateAssetMenu(fileName = "TokenEffect_ModifyChargeBarTokenEffectDefinition", menuName = "SuperSpellSaga/Tokens/Effects/Modify Charge Bar", order = 1)]
    public class ModifyChargeBarTokenEffectDefinition : ATokenEffectDefinition
    {
        [SerializeField]
        private ObscuredInt modifier;
        
        override public ITokenEffect GetEffect( )
        {
            // The raw value goes straight to the effect, and a fresh instance is created per call.
            return new ChargeBarModifierTokenEffect(this.modifier);
        }
    }
}
