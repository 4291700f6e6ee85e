/*
 * Signal carrying the SpellUpgradeResult produced by a spell upgrade.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals
{
	public class SpellUpgradedSignal : Signal<SpellUpgradeResult>
	{
	}
}
