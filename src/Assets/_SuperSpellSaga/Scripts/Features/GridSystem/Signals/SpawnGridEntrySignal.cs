/*
 * Declares a signal type whose dispatch carries a GridEntrySpawnVO to its listeners.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals
{
    public class SpawnGridEntrySignal : Signal<GridEntrySpawnVO>
    {
    }
}
