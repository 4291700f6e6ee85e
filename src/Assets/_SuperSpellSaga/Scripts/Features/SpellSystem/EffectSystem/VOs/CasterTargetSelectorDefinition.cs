/*
 * Create-menu asset whose selector, a CasterTargetSelector, appends the casting player from the
 * cast data to the target list; the base class builds it once and reuses it.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    [CreateAssetMenu(fileName = "TargetSelector_Caster", menuName = "SuperSpellSaga/Spells/Targets/Caster", order = 1)]
    public class CasterTargetSelectorDefinition : ASpellTargetSelectorDefinition
    {
        protected override ISpellTargetSelector CreateTargetSelector()
        {
            return new CasterTargetSelector();
        }
    }
}
