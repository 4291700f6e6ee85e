/*
 * Spell chain rule that requires consecutive entries to sit on adjacent grid coordinates, judged
 * by the coordinates' IsAdjacent check, both for a whole chain and for one new entry tested
 * against the chain's tail.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules
{
	public class AdjacentEntriesSpellChainRule : ISpellChainRule
	{
		public bool IsSpellChainValid(ISpellChain chain, bool isCompleted)
		{
			if (chain.ChainLength > 0)
			{
				// Starts from First and compares each later entry with the one before it, so a
				// chain of one entry passes because the loop never runs.
				var lastCoordinate = chain.First.Coordinates;
				for (int i = 1; i < chain.Entries.Count; i++)
				{
					var coordinates = chain.Entries[i].Coordinates;
					if (!lastCoordinate.IsAdjacent(coordinates)) return false;
					lastCoordinate = coordinates;
				}

				return true;
			}

			return false;
		}

		public bool CanEntryBeAdded(ISpellChain chain, IGridEntry entry)
		{
			if (chain.ChainLength > 0)
			{
				var lastCoordinate = chain.Last.Coordinates;
				return lastCoordinate.IsAdjacent(entry.Coordinates);
			}

			// An empty chain accepts any entry as its start.
			return true;
		}

		public override string ToString()
		{
			return "Adjacent entries";
		}
	}
}
