/*
 * Unity asset that passes its inspector-set modifier to a new LeveledSpellPowerModifierTokenEffect
 * whenever GetEffect is called.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    [CreateAssetMenu(fileName = "TokenEffect_SpellPowerModifier", menuName = "SuperSpellSaga/Tokens/Effects/Modify spell power", order = 1)]
    public class SpellPowerModifierTokenEffectDefinition : ATokenEffectDefinition
    {
        [SerializeField]
        private ObscuredInt modifier;
        
        override public ITokenEffect GetEffect( )
        {
            // The raw int goes directly to the effect with no wrapping modifier object, unlike the
            // percentual and divide assets.
            return new LeveledSpellPowerModifierTokenEffect( this.modifier );
        }
    }
}
