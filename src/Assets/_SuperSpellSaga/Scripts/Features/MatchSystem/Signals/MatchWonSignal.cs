/*
 * Declares a signal with two payloads, the MatchResultVO first and a Reward second.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
    public class MatchWonSignal : Signal<MatchResultVO, Reward>
    {
    }
}
