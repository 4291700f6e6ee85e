/*
 * Target selector that appends the player of each target recorded in the cast data, in that order;
 * existing entries stay and duplicates are not filtered.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl
{
    public class ExistingTargetsTargetSelector : ISpellTargetSelector
    {
        public void SelectTargets(SpellCastVO castData, List<SuperSpellPlayer> targetList)
        {
            foreach(SpellCastTargetVO target in castData.Targets)
            {
                targetList.Add(target.Player);
            }
        }
    }
}
