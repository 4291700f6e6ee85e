/*
 * Declares a payloadless signal; listeners receive no arguments when it fires.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class RestartMatchSignal : Signal
    {
    }
}
