/*
 * Rule rejecting any chain or candidate that includes an entry whose IsOnGrid flag is false.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.SpellChainRules
{
    public class NoClearedEntriesSpellChainRule : ISpellChainRule
    {
        public bool IsSpellChainValid(ISpellChain chain, bool isCompleted)
        {
            // An empty chain passes here; MatchInputService rejects empty chains separately.
            foreach (var entry in chain.Entries)
            {
                if (!entry.IsOnGrid) return false;
            }

            return true;
        }

        public bool CanEntryBeAdded(ISpellChain chain, IGridEntry entry)
        {
            // Only the candidate itself is checked, not the entries already in the chain.
            return entry.IsOnGrid;
        }

        public override string ToString()
        {
            return "Only active entries";
        }
    }
}
