/*
 * Rule allowing a spell attachment only as the first entry of a chain: a spell anywhere after it
 * rejects the chain.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules
{
	public class SingleSpellCardSpellChainRule : ISpellChainRule
	{
		public bool IsSpellChainValid(ISpellChain chain, bool isCompleted)
		{
			// Starts at index 1 so that the leading entry may be a spell.
			for (var i = 1; i < chain.Entries.Count; i++)
			{
				var entry = chain.Entries[i];
				if (entry.Attachment.Type == EAttachmentTypes.Spell) return false;
			}

			return true;
		}

		public bool CanEntryBeAdded(ISpellChain chain, IGridEntry entry)
		{
			// The first entry added may be of any type; every later spell is refused.
			return chain.ChainLength == 0 || entry.Attachment.Type != EAttachmentTypes.Spell;
		}
	}
}
