/*
 * Declares a signal carrying one EMatchPhases value to each of its listeners.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class SetMatchPhaseSignal : Signal<EMatchPhases>
    {
    }
}
