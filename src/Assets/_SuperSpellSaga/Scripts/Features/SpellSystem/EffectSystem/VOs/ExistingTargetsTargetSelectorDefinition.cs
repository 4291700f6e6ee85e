/*
 * Create-menu asset whose selector copies the player of each target already recorded in the cast
 * data into the target list, appending to whatever the list already holds.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    [CreateAssetMenu(fileName = "TargetSelector_ExistingTargets", menuName = "SuperSpellSaga/Spells/Targets/Existing targets", order = 1)]
    public class ExistingTargetsTargetSelectorDefinition : ASpellTargetSelectorDefinition
    {
        protected override ISpellTargetSelector CreateTargetSelector()
        {
            return new ExistingTargetsTargetSelector();
        }
    }
}
