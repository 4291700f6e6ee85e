/*
 * Declares a signal type that passes no arguments to listeners.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class MatchTickSignal : Signal
    {
    }
}
