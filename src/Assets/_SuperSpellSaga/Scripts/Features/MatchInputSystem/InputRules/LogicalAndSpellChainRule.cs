/*
 * Combines several spell chain rules so that a chain or a new entry passes only when every wrapped
 * rule accepts it, stopping at the first rejection.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules
{
	public class LogicalAndSpellChainRule : ISpellChainRule
	{
		/// <summary>
		/// Holds the passed array itself, not a copy; an empty array makes both checks return true.
		/// </summary>
		private readonly ISpellChainRule[] rules;

		public LogicalAndSpellChainRule(ISpellChainRule[] rules)
		{
			this.rules = rules;
		}

		public bool IsSpellChainValid(ISpellChain chain, bool isCompleted)
		{
			foreach (var rule in rules)
			{
				if (!rule.IsSpellChainValid(chain, isCompleted)) return false;
			}

			return true;
		}

		public bool CanEntryBeAdded(ISpellChain chain, IGridEntry entry)
		{
			foreach (var rule in rules)
			{
				if (!rule.CanEntryBeAdded(chain, entry)) return false;
			}

			return true;
		}
	}
}
