/*
 * Signal carrying a boolean flag together with the SpellCastVO of a hit.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals
{
	public class SpellHitReceivedSignal : Signal<bool, SpellCastVO>
	{
	}
}
