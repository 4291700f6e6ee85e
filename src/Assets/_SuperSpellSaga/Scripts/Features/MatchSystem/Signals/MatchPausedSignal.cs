/*
 * Declares a signal that hands listeners a single ObscuredBool flag.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class MatchPausedSignal : Signal<ObscuredBool>
    {
    }
}
