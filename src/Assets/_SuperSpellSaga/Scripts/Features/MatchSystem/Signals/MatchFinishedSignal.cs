/*
 * Declares a signal carrying a MatchResultVO. MatchViewAnimator listens to it to hide its view.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class MatchFinishedSignal : Signal<MatchResultVO>
    {
    }
}
