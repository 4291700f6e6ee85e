/*
 * Handles only destruction events whose source is ActiveSpell. It reuses the whole
 * EffectDestroyActionComponent step sequence and changes just the start point of the destruction
 * visual: the source player's active spell anchor instead of the entry spawn anchor.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Events.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Services;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.impl
{
    public class ActiveSpellDestroyActionComponent : EffectDestroyActionComponent
    {
        protected override bool IsValidEvent(GridEntryDestroyEventVO eventVo)
        {
            return eventVo.Source == EDestructionSources.ActiveSpell;
        }

        protected override Vector3 GetStartPosition()
        {
            var matchArenaService = GlobalContext.GetService<MatchArenaService>();
            return matchArenaService.GetCharacterProjector(eventVo.SourcePlayer).ActiveSpellAnchor.GetAnchorPosition();
        }
    }
}
