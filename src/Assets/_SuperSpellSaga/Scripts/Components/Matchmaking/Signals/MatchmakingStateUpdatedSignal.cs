/*
 * A signal carrying an EMatchmakingStates value; MatchmakingPanel listens for it.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals
{
	public class MatchmakingStateUpdatedSignal : Signal<EMatchmakingStates> {}
}
