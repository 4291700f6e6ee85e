/*
 * Declares a payloadless signal; its listeners receive no arguments.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class TurnUpdatedSignal : Signal
    {
    }
}
