/*
 * Signal type carrying an ObscuredBool flag that turns input on or off.
 */
using UnityUtilities.Communication.Signals.impl;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals
{
	public class SetInputAllowedSignal : Signal<ObscuredBool>
	{
	}
}
