/*
 * Declares a signal type with no payload and no members.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
	public class SuddenDeathModeStartedSignal : Signal
	{
	}
}
