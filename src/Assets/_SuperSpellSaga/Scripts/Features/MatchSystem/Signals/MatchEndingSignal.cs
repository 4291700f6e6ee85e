/*
 * Declares an internal payloadless signal, visible only inside its own assembly.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    internal class MatchEndingSignal : Signal
    {
    }
}
