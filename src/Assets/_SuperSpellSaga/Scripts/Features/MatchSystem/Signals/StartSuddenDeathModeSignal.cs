/*
 * Declares a payloadless signal type; listeners take no parameters.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
	public class StartSuddenDeathModeSignal : Signal
	{
	}
}
