/*
 * Signal carrying a player and a heal effect modifier to add for them.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.HealEffectModifiers;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals
{
	public class AddHealEffectModifierSignal : Signal<SuperSpellPlayer, AHealEffectModifier>
	{
	}
}
