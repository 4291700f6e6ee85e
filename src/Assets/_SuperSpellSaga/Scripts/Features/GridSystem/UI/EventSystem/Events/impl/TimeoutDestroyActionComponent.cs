/*
 * Handles destruction events whose source is Timeout with exactly the clear destruction steps,
 * visuals container included.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Events.impl
{
    public class TimeoutDestroyActionComponent : ClearDestroyActionComponent
    {
        protected override bool IsValidEvent(GridEntryDestroyEventVO eventVo)
        {
            return eventVo.Source == EDestructionSources.Timeout;
        }
    }
}
