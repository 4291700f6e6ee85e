/*
 * Combines spell chain rules so that a chain or a new entry passes when at least one wrapped rule
 * accepts it, stopping at the first acceptance.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules
{
	public class LogicalOrSpellChainRule : ISpellChainRule
	{
		private readonly ISpellChainRule[] rules;

		public LogicalOrSpellChainRule(ISpellChainRule[] rules)
		{
			this.rules = rules;
		}

		public bool IsSpellChainValid(ISpellChain chain, bool isCompleted)
		{
			foreach (var rule in rules)
			{
				if (rule.IsSpellChainValid(chain, isCompleted)) return true;
			}

			// Reached only when no rule accepted, so an empty rule array rejects every chain and
			// every entry.
			return false;
		}

		public bool CanEntryBeAdded(ISpellChain chain, IGridEntry entry)
		{
			foreach (var rule in rules)
			{
				if (rule.CanEntryBeAdded(chain, entry)) return true;
			}

			return false;
		}
	}
}
