/*
 * Declares a signal type with no payload; listeners receive only the dispatch.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals
{
    public class SpawnNextWaveSignal : Signal
    {
    }
}
