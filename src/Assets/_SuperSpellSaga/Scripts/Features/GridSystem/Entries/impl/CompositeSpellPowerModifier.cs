/*
 * Chains a list of spell power modifiers so that each one receives the previous one's output,
 * which makes list order matter. For example, modifiers that double and then add 3 turn 10 into 20
 * and then 23, while the reverse order gives 26.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.api;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl
{
	public class CompositeSpellPowerModifier : ISpellPowerModifier
	{
		public CompositeSpellPowerModifier()
		{
			this.Modifiers = new List<ISpellPowerModifier>();
		}

		#region Interface Members

		public ObscuredInt ModifySpellPower(ISpellChain spellChain, ObscuredInt spellPower)
		{
			ObscuredInt result = spellPower;
			foreach (ISpellPowerModifier modifier in this.Modifiers)
			{
				result = modifier.ModifySpellPower(spellChain, result);
			}

			return result;
		}

		public ObscuredInt ModifyTotalSpellPower(ISpellChain spellChain, ObscuredInt totalSpellPower,
			ObscuredInt unmodifiedTotalSpellPower)
		{
			ObscuredInt result = totalSpellPower;
			foreach (ISpellPowerModifier modifier in this.Modifiers)
			{
				// The unmodified total is passed unchanged to every modifier. With an empty list,
				// either method returns its input as is.
				result = modifier.ModifyTotalSpellPower(spellChain, result, unmodifiedTotalSpellPower);
			}

			return result;
		}

		#endregion

		public readonly List<ISpellPowerModifier> Modifiers;
	}
}
