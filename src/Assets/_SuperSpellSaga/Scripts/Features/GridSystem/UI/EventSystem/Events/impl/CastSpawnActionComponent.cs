using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Services;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Events.impl
{
    /// <summary>
    /// Effect spawn sequence for cast spawns; the start point matches the active spell variant.
    /// </summary>
    public class CastSpawnActionComponent : EffectSpawnActionComponent
    {
        protected override bool IsValidEvent(GridEntrySpawnEventVO eventVo)
        {
            return eventVo.Source == ESpawnSources.Cast;
        }

        protected override Vector3 GetStartPosition()
        {
            var matchArenaService = GlobalContext.GetService<MatchArenaService>();
            return matchArenaService.GetCharacterProjector(eventVo.Spawner).ActiveSpellAnchor.GetAnchorPosition();
        }
    }
}
