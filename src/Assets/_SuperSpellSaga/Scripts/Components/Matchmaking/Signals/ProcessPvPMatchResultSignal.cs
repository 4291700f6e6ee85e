/*
 * A signal whose single payload is a MatchResultVO describing a finished match.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals
{
	public class ProcessPvPMatchResultSignal : Signal<MatchResultVO> {}
}
