/*
 * Signal carrying the DamageBlockVO describing a blocked hit.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals
{
	public class SpellBlockedSignal : Signal<DamageBlockVO>
	{
	}
}
