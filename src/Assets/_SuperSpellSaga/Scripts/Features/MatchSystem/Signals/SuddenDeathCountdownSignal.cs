/*
 * Declares a signal carrying a single int payload to its listeners.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
	public class SuddenDeathCountdownSignal : Signal<int>
	{
	}
}
