/*
 * Rule requiring a spell chain to begin with an entry whose attachment is a spell.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules
{
	public class StartScrollSpellChainRule : ISpellChainRule
	{
		public bool IsSpellChainValid(ISpellChain chain, bool isCompleted)
		{
			return chain.ChainLength > 0 && chain.First.Attachment.Type == EAttachmentTypes.Spell;
		}

		public bool CanEntryBeAdded(ISpellChain chain, IGridEntry entry)
		{
			// An empty chain accepts only a spell; once the chain holds an entry, any type may
			// follow as far as this rule is concerned.
			return entry.Attachment.Type == EAttachmentTypes.Spell || chain.ChainLength >= 1;
		}

		public override string ToString()
		{
			return "Start with Spell";
		}
	}
}
