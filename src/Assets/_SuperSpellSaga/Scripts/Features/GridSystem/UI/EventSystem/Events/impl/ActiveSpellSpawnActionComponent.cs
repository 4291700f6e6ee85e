/*
 * Handles spawn events whose source is ActiveSpell with the effect spawn sequence. It changes only
 * where the spawn visual starts: the spawner's active spell anchor rather than its entry spawn
 * anchor.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Services;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Events.impl
{
    public class ActiveSpellSpawnActionComponent : EffectSpawnActionComponent
    {
        protected override bool IsValidEvent(GridEntrySpawnEventVO eventVo)
        {
            return eventVo.Source == ESpawnSources.ActiveSpell;
        }

        protected override Vector3 GetStartPosition()
        {
            var matchArenaService = GlobalContext.GetService<MatchArenaService>();
            return matchArenaService.GetCharacterProjector(eventVo.Spawner).ActiveSpellAnchor.GetAnchorPosition();
        }
    }
}
