/*
 * Signal carrying the SpellVO that an upgrade is requested for.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals
{
	public class UpgradeSpellSignal : Signal<SpellVO>
	{
	}
}
