/*
 * Signal type whose payload is the IAction to cancel.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals
{
	public class CancelActionSignal : Signal<IAction>
	{
	}
}
