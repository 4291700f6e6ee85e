/*
 * Signal carrying a GridEntrySpawnVO payload; it adds nothing to its generic base.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals
{
    public class GridEntrySpawnDeniedSignal : Signal<GridEntrySpawnVO>
    {
    }
}
