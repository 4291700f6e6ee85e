/*
 * Payloadless signal. MatchViewAnimator listens to it once to show its view.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class MatchStartedSignal : Signal
    {
    }
}
