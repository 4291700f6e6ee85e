/*
 * Declares a payloadless signal type with an empty class body.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class StartFollowUpMatchSignal : Signal
    {
    }
}
