/*
 * Unity asset whose GetEffect wraps the inspector-set damage value in a new
 * DamageOnDestroyTokenEffect.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    [CreateAssetMenu(fileName = "TokenEffect_DamageOnDestroy", menuName = "SuperSpellSaga/Tokens/Effects/Damage On Destroy", order = 1)]
    public class DamageOnDestroyTokenEffectDefinition : ATokenEffectDefinition
    {
        [SerializeField]
        private ObscuredInt damage;

        override public ITokenEffect GetEffect( )
        {
            // A fresh effect is created on every call, so each token gets its own instance rather
            // than one shared across tokens.
            return new DamageOnDestroyTokenEffect(this.damage);
        }
    }
}
