/*
 * Signal carrying the SpellVO once its upgrade has finished.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals
{
	public class SpellUpgradeFinishedSignal : Signal<SpellVO>
	{
	}
}
