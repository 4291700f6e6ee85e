/*
 * Wraps two other definitions in a ChanceBasedSpellEffect. It passes the inspector chance, default
 * 50, as-is, together with the follow-up's effect and, when a fail definition is assigned, the
 * fail effect.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_ChanceBased", menuName = "SuperSpellSaga/Spells/Effects/Chance Based Effect", order = 1)]
    public class ChanceBasedSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private ObscuredInt chance = 50;
        [SerializeField]
        private ASpellEffectDefinition followupEffectDefinition;
        [SerializeField]
        private ASpellEffectDefinition failEffectDefinition;

        public override ISpellEffect GetEffect()
        {
            // The follow-up definition is used without a check; an unassigned fail definition
            // becomes a null fail effect.
            return new ChanceBasedSpellEffect(this.chance, this.followupEffectDefinition.GetEffect(),
                failEffectDefinition != null ? this.failEffectDefinition.GetEffect() : null);
        }
    }
}
