/*
 * Rule requiring every entry in a spell chain to share the mana type of the chain's first entry.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules
{
	public class ManaTypeSpellChainRule : ISpellChainRule
	{
		public bool IsSpellChainValid(ISpellChain chain, bool isCompleted)
		{
			// An empty chain is not valid; First is only read once entries exist.
			if (chain.ChainLength == 0) return false;
			var type = chain.First.Attachment.ManaType;

			// Each entry is compared with the first entry's type, not with its neighbour.
			foreach (var entry in chain.Entries)
			{
				if (entry.Attachment.ManaType != type) return false;
			}

			return true;
		}

		public bool CanEntryBeAdded(ISpellChain chain, IGridEntry entry)
		{
			// An empty chain accepts any entry; otherwise the candidate must match the first
			// entry's mana type, not the last entry's.
			return chain.ChainLength == 0 || chain.First.Attachment.ManaType == entry.Attachment.ManaType;
		}

		public override string ToString()
		{
			return "Equal mana type";
		}
	}
}
