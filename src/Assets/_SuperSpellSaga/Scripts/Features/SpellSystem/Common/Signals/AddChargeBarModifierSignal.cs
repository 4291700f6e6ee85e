/*
 * Signal carrying a player and a charge bar modifier to add for them.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.SpellChargeModifiers;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals
{
	public class AddChargeBarModifierSignal : Signal<SuperSpellPlayer, ChargeBarModifier>
	{
	}
}
