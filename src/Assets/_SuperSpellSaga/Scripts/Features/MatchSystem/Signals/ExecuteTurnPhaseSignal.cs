/*
 * Declares a signal whose listeners receive one ETurnPhases value as payload.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class ExecuteTurnPhaseSignal : Signal<ETurnPhases>
    {
    }
}
