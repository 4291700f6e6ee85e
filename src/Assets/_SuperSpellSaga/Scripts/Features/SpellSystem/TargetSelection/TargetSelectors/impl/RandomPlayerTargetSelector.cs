/*
 * Target selector that fills the list from the player model, picks one entry with the caster's
 * match randomizer, and leaves only that entry in the list.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl
{
    public class RandomPlayerTargetSelector : ISpellTargetSelector
    {
        public void SelectTargets(SpellCastVO castData, List<SuperSpellPlayer> targetList)
        {
            GlobalContext.GetModel<IPlayerModel>().GetPlayers(targetList);
            // The randomizer is fetched per caster from IMatchRandomizeModel, and nothing removes
            // the caster from the candidates first.
            SuperSpellPlayer target = GlobalContext.GetModel<IMatchRandomizeModel>().GetRandomizer(castData.Caster).GetRandom(targetList);
            
            targetList.Clear();
            targetList.Add(target);
        }
    }
}
