/*
 * Signal carrying the player whose cast queue has changed.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals
{
	public class PlayerCastQueueUpdatedSignal : Signal<SuperSpellPlayer>
	{
	}
}
