/*
 * Signal carrying a player and an ObscuredInt spell power modifier to remove.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.ModifierAPI.api;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals
{
	public class RemoveSpellPowerModifierSignal : Signal<SuperSpellPlayer, IModifier<ObscuredInt>>
	{
	}
}
