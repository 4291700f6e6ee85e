/*
 * A signal with no payload, named for the moment before the match scene loads.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals
{
	public class BeforeLoadingMatchSceneSignal : Signal{}
}
