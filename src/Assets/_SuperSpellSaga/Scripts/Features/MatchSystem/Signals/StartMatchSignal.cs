/*
 * Declares a signal type that delivers no payload to subscribers.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class StartMatchSignal : Signal
    {
    }
}
