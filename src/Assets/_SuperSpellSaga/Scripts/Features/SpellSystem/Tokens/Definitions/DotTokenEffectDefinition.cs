/*
 * Unity asset that turns the inspector-set tick count and per-tick damage into a new
 * DotTokenEffect on each GetEffect call.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    [CreateAssetMenu(fileName = "TokenEffect_DamageOverTime", menuName = "SuperSpellSaga/Tokens/Effects/Damage over time", order = 1)]
    public class DotTokenEffectDefinition : ATokenEffectDefinition
    {
        [SerializeField]
        private ObscuredInt damageTickCount;

        [SerializeField]
        private ObscuredInt damagePerTick;

        override public ITokenEffect GetEffect( )
        {
            // Argument order matters because both values are ints: tick count comes first, damage
            // per tick second.
            return new DotTokenEffect( this.damageTickCount, this.damagePerTick );
        }
    }
}
