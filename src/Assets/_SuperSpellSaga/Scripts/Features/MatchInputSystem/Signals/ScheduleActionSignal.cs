/*
 * Signal type whose payload is the IAction to schedule.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals
{
	public class ScheduleActionSignal : Signal<IAction>
	{
	}
}
