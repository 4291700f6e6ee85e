/*
 * Declares a signal carrying an ObscuredBool flag plus an untyped object argument.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class RequestMatchPauseSignal : Signal<ObscuredBool, object>
    {
    }
}
