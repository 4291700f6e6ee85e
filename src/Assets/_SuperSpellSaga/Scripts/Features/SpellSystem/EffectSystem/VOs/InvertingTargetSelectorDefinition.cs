/*
 * Create-menu asset whose selector starts from the player model's players and then removes each
 * player the cast already targets, leaving the players the cast has not targeted yet.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    /// <summary>
    /// Selector asset that inverts the
    /// current targets.
    /// </summary>
    [CreateAssetMenu(fileName = "TargetSelector_Inverting", menuName = "SuperSpellSaga/Spells/Targets/Inverting", order = 1)]
    public class InvertingTargetSelectorDefinition : ASpellTargetSelectorDefinition
    {
        protected override ISpellTargetSelector CreateTargetSelector()
        {
            return new InvertingTargetSelector();
        }
    }
}
