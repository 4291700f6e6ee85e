/*
 * Target selector that picks one player other than the caster and leaves the target list holding
 * only that player.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Collections.Filtering.impl;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl
{
    public class RandomOpponentTargetSelector : ISpellTargetSelector
    {
        public void SelectTargets(SpellCastVO castData, List<SuperSpellPlayer> targetList)
        {
            // GetPlayers writes into targetList through a wrapper built with an ExcludeFilter for
            // the caster, and the RandomGenerator service then picks from that same wrapper.
            var players = new FilteredCollection<SuperSpellPlayer>(targetList, new ExcludeFilter<SuperSpellPlayer>(castData.Caster));
            GlobalContext.GetModel<IPlayerModel>().GetPlayers(players);
            var target = GlobalContext.GetService<RandomGenerator>().GetRandom(players);
            
            // Clearing after the pick drops every other candidate, so the caller receives exactly
            // one entry, the chosen target.
            targetList.Clear();
            targetList.Add(target);
        }
    }
}
