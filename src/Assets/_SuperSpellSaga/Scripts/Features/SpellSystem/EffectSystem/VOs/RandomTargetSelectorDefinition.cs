/*
 * Create-menu asset backed by RandomPlayerTargetSelector, which picks one player with the caster's
 * match randomizer, without removing the caster first, and leaves only that player in the list.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    [CreateAssetMenu(fileName = "TargetSelector_Random", menuName = "SuperSpellSaga/Spells/Targets/Random", order = 1)]
    public class RandomTargetSelectorDefinition : ASpellTargetSelectorDefinition
    {
        protected override ISpellTargetSelector CreateTargetSelector()
        {
            return new RandomPlayerTargetSelector();
        }
    }
}
