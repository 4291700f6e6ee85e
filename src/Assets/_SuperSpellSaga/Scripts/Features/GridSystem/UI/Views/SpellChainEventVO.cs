/*
 * Immutable description of one entry's place in a spell chain, with the start, end and special
 * flags derived from its index at construction.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
	public class SpellChainEventVO
	{
		#region Variables
		
		public readonly bool IsStartOfSpell;
		public readonly bool IsEndOfSpell;
		public readonly int SpellPower;
		public readonly int IndexInChain;
		public readonly ISpellChain SpellChain;
		public readonly bool IsSpecialCard;

		#endregion
		
		#region Constructors

		public SpellChainEventVO(ISpellChain spellChain, int indexOfEntry)
		{
			SpellChain = spellChain;
			IndexInChain = indexOfEntry;
			IsStartOfSpell = IndexInChain == 0;
			// For example, with a chain length of 3, index 2 is the end. Index 0 is both start and
			// end when the chain has length 1.
			IsEndOfSpell = indexOfEntry == spellChain.ChainLength - 1;
			// Every entry except the first counts as special; for example, indices 1 and 2 of a
			// three-long chain do.
			IsSpecialCard = !IsStartOfSpell;
		}

		#endregion
	}
}
