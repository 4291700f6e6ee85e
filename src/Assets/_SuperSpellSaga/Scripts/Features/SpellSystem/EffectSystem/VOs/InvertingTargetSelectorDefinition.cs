using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    /// <summary>
    /// The file name and menu path are the same as the all-players asset, yet this one inverts the
    /// current targets.
    /// </summary>
    [CreateAssetMenu(fileName = "TargetSelector_AllPlayers", menuName = "SuperSpellSaga/Spells/Targets/All Players", order = 1)]
    public class InvertingTargetSelectorDefinition : ASpellTargetSelectorDefinition
    {
        protected override ISpellTargetSelector CreateTargetSelector()
        {
            return new InvertingTargetSelector();
        }
    }
}
