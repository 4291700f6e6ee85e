/*
 * Signal pairing a SuperSpellPlayer with an IGridEntry; it declares no members of its own.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals
{
    public class GridEntrySpawnedSignal : Signal<SuperSpellPlayer, IGridEntry>
    {
    }
}
