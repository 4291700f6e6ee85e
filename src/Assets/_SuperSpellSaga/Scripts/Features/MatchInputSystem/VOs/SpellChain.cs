/*
 * An ordered list of selected grid entries plus the owning player. GetCopy with a container
 * overwrites that container so instances can be reused, while the parameterless overload allocates
 * a new chain.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs
{
    public class SpellChain : ISpellChain
    {
        public List<IGridEntry> Entries { get; private set; }
        public SuperSpellPlayer Owner { get; set; }
        /// <summary>
        /// First and Last return null for an empty chain, but the indexer throws when the index is
        /// out of range.
        /// </summary>
        public IGridEntry First => Entries.Count > 0 ? Entries[0] : null;
        public IGridEntry Last => Entries.Count > 0 ? Entries[Entries.Count - 1] : null;
        public IGridEntry this[int index] => Entries[index];
        public ObscuredInt ChainLength => Entries.Count;

        public SpellChain()
        {
            // Capacity 25 only pre-sizes the list; the list still grows if more entries are added.
            Entries = new List<IGridEntry>(25);
        }

        public SpellChain(SuperSpellPlayer owner) : this()
        {
            Owner = owner;
        }

        public bool ContainsEntry(IGridEntry entry)
        {
            return Entries.Contains(entry);
        }

        public ObscuredInt IndexOf(IGridEntry entry)
        {
            return Entries.IndexOf(entry);
        }

        /// <summary>
        /// Copies entry references, not the entries themselves. The container's owner and previous
        /// entries are replaced.
        /// </summary>
        public SpellChain GetCopy(SpellChain container)
        {
            container.Owner = Owner;
            container.Entries.Clear();
            container.Entries.AddRange(Entries);
            return container;
        }

        public SpellChain GetCopy()
        {
            return GetCopy(new SpellChain(Owner));
        }

        public void Clear()
        {
            Entries.Clear();
        }
    }
}
