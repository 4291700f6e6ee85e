/*
 * Target selector that passes the caller's target list to the player model's GetPlayers from
 * GlobalContext; the cast data is not read, so the caster has no effect on the result.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl
{
    public class AllPlayersTargetSelector : ISpellTargetSelector
    {
        public void SelectTargets(SpellCastVO castData, List<SuperSpellPlayer> targetList)
        {
            GlobalContext.GetModel<IPlayerModel>().GetPlayers(targetList);
        }
    }
}
