/*
 * Signal carrying an IGridEntry together with a GridEntryDestroyEventVO; it declares no members
 * beyond its base.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals
{
    public class DestroyGridEntrySignal : Signal<IGridEntry, GridEntryDestroyEventVO>
    {
    }
}
