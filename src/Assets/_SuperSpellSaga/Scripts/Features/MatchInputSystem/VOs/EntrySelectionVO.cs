/*
 * Immutable value objects passed through the input system. One pairs a turn number with a selected
 * grid entry, one carries the entries of an invalid spell input, and one pairs a turn with the
 * spell chain locked in for it. The fields are readonly, but they hold references to the entries
 * and chains they were given.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs
{
    public class EntrySelectionVO
    {
        public readonly ObscuredInt Turn;
        public readonly IGridEntry Entry;

        public EntrySelectionVO(ObscuredInt turn, IGridEntry entry)
        {
            Turn = turn;
            Entry = entry;
        }
    }


    public class InvalidSpellInputVO
    {
        public readonly IEnumerable<IGridEntry> Entries;

        public InvalidSpellInputVO(params IGridEntry[] entries)
        {
            Entries = entries;
        }

        public InvalidSpellInputVO(IEnumerable<IGridEntry> entries)
        {
            Entries = entries;
        }
    }


    public class SpellChainLockInVO
    {
        public readonly ObscuredInt Turn;
        public readonly ISpellChain SpellChain;

        public SpellChainLockInVO(ObscuredInt turn, ISpellChain spellChain)
        {
            Turn = turn;
            SpellChain = spellChain;
        }
    }
}
