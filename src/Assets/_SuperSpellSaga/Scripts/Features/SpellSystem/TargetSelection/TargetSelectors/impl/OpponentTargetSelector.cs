/*
 * Target selector that fills the list from the player model and then removes the caster.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl
{
    public class OpponentTargetSelector : ISpellTargetSelector
    {
        public void SelectTargets(SpellCastVO castData, List<SuperSpellPlayer> targetList)
        {
            GlobalContext.GetModel<IPlayerModel>().GetPlayers(targetList);
            // RemoveAll drops every entry equal to the caster, including entries that were in the
            // list before this call, whereas a single Remove would drop only one.
            targetList.RemoveAll(target => target == castData.Caster);
        }
    }
}
