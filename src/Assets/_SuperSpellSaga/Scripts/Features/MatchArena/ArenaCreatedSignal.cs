/*
 * Declares a signal whose single payload is an ArenaDefinition.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchArena
{
	public class ArenaCreatedSignal :  Signal<ArenaDefinition> {}
}
