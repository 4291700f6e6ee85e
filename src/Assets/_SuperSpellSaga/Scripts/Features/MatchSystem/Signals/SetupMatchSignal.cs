/*
 * Declares a signal type whose listeners take no arguments at all.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class SetupMatchSignal : Signal
    {
    }
}
