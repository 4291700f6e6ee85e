/*
 * Signal carrying the player whose spell cast has finished.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals
{
	public class SpellCastFinishedSignal : Signal<SuperSpellPlayer>
	{
	}
}
