/*
 * Signal carrying a player and a charge bar modifier to remove from them.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.SpellChargeModifiers;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals
{
	public class RemoveChargeBarModifierSignal : Signal<SuperSpellPlayer, ChargeBarModifier>
	{
	}
}
