/*
 * Declares a signal carrying one ObscuredBool flag to each of its listeners.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class UpdateMatchStateSynchronizationSignal : Signal<ObscuredBool>
    {
    }
}
