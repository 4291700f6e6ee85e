/*
 * Turns the DebugToggle base's on/off state into a SetMatchTimeOutEnabledSignal dispatch, passing
 * the flag through unchanged.
 */
using Assets._SuperSpellSaga.Scripts.Features.Debugging.Views;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match
{
	public class SuddenDeathToggle : DebugToggle
	{
		protected override void UpdateState(bool isActive)
		{
			GlobalContext.GetSignal<SetMatchTimeOutEnabledSignal>().Dispatch(isActive);
		}
	}
}
