/*
 * Asset whose GetEffect returns a new SetHitpointsSpellEffect built from one serialized
 * percentage.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_SetHitpointPercentage", menuName = "SuperSpellSaga/Spells/Effects/Set Hitpoint Percentage", order = 1)]
    public class SetHitpointsSpellEffectDefinition : ASpellEffectDefinition
    {
        /// <summary>
        /// Integer percentage, 50 for new assets. Nothing here checks its range, so whatever the
        /// inspector holds is passed to SetHitpointsSpellEffect unchanged.
        /// </summary>
        [SerializeField]
        private ObscuredInt hitpointPercentage = 50;

        public override ISpellEffect GetEffect()
        {
            return new SetHitpointsSpellEffect(hitpointPercentage);
        }
    }
}
