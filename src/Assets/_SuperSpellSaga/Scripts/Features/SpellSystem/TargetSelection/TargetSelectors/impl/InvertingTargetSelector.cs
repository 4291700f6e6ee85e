/*
 * Target selector that fills the list from the player model and then takes out each player the
 * cast already targets, leaving the rest.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl
{
    public class InvertingTargetSelector : ISpellTargetSelector
    {
        public void SelectTargets(SpellCastVO castData, List<SuperSpellPlayer> targetList)
        {
            GlobalContext.GetModel<IPlayerModel>().GetPlayers(targetList);

            foreach (SpellCastTargetVO target in castData.Targets)
            {
                // List.Remove drops only the first matching entry for each target, so a player
                // present twice in the list keeps one copy.
                targetList.Remove(target.Player);
            }
        }
    }
}
