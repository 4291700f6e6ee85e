/*
 * Carries a player and a world position; EarnSpellCastManaCommand dispatches it once per spell
 * chain entry.
 */
using UnityEngine;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.ManaSystem.Signals
{
	public class DropManaSignal : Signal<SuperSpellPlayer, Vector3>
	{
		public DropManaSignal() {}
	}
}
