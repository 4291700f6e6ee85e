/*
 * Create-menu asset whose selector adds the player model's players to the target list, then
 * removes every entry equal to the caster, so the caster is never left as a target.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    [CreateAssetMenu(fileName = "TargetSelector_Opponent", menuName = "SuperSpellSaga/Spells/Targets/Opponent", order = 1)]
    public class OpponentTargetSelectorDefinition : ASpellTargetSelectorDefinition
    {
        protected override ISpellTargetSelector CreateTargetSelector()
        {
            return new OpponentTargetSelector();
        }
    }
}
