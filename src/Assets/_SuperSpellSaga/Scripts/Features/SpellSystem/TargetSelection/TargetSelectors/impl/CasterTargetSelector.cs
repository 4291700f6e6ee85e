/*
 * Target selector that appends the cast's caster to the target list without clearing it, so
 * earlier entries remain and a caster already present is added twice.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl
{
    public class CasterTargetSelector : ISpellTargetSelector
    {
        public void SelectTargets(SpellCastVO castData, List<SuperSpellPlayer> targetList)
        {
            targetList.Add(castData.Caster);
        }
    }
}
