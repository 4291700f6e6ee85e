/*
 * Signal carrying a player and a cast speed modifier to remove from them.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.CastSpeedModifier;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals
{
	public class RemoveCastSpeedModifierSignal : Signal<SuperSpellPlayer, CastSpeedModifier>
	{
	}
}
