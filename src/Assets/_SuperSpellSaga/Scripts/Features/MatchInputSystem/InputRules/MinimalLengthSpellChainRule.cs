/*
 * Rule enforcing a minimum number of entries, applied only to completed chains so that a chain
 * still being built is not rejected for being short.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules
{
	public class MinimalLengthSpellChainRule : ISpellChainRule
	{
		private readonly ObscuredInt minimalLength;

		public MinimalLengthSpellChainRule(ObscuredInt minimalLength)
		{
			this.minimalLength = minimalLength;
		}

		public bool IsSpellChainValid(ISpellChain chain, bool isCompleted)
		{
			// With a minimum of 2, a one-entry chain passes while in progress but fails when
			// checked as completed.
			return !isCompleted || chain.ChainLength >= minimalLength;
		}

		public bool CanEntryBeAdded(ISpellChain chain, IGridEntry entry)
		{
			// Length never limits adding entries.
			return true;
		}

		public override string ToString()
		{
			return "Minimal chain length of " + minimalLength;
		}
	}
}
