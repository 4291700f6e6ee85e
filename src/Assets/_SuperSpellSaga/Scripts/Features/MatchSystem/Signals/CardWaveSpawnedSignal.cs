/*
 * Declares a signal type that carries no payload to its listeners.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals
{
	public class CardWaveSpawnedSignal : Signal
	{
	}
}
