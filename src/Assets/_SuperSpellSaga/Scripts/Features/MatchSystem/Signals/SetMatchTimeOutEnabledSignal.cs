/*
 * Declares a signal carrying a plain bool rather than an obscured one.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class SetMatchTimeOutEnabledSignal : Signal<bool>
    {
    }
}
