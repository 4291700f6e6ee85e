/*
 * Signal carrying a SpellCastVO to put into the cast queue.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals
{
	public class AddSpellToCastQeueSignal : Signal<SpellCastVO>
	{
	}
}
