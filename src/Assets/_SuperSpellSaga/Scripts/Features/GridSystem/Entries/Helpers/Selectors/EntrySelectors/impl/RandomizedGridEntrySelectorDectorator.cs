namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl {
    using System;
    using System.Collections.Generic;
    using GridSystem.GridEntrySelectors.EntrySelectors.api;
    using GridSystem.Models.api;
    using GridSystem.Scrolls;
    using Tutorial;

    using GameUtilities.Communication.Registries.impl;

    using MatchArena.Models;

    /// <summary>
    /// Shuffles the wrapped selector's entries with a seed drawn from the owner's randomizer, so
    /// each call shuffles differently while both clients draw the same. This shuffles the whole
    /// result list, including entries that were there before the call.
    /// </summary>
    public class RandomizedGridEntrySelectorDectorator : IGridEntrySelector {
        private readonly IGridEntrySelector selector;

        public RandomizedGridEntrySelectorDectorator(IGridEntrySelector selector) {
            this.selector = selector;
        }

        public void SelectEntries(IGameGrid grid, GridCoordinateVO sourceCoordinate, List<IGridEntry> result) {
            this.selector.SelectEntries(grid, sourceCoordinate, result);

            // Get randomizer
            var randomizer = GlobalContext.GetModel<IMatchRandomizeModel>().GetRandomizer(grid.Owner);

            // Shuffle
            this.Shuffle(result, randomizer.Range(int.MinValue, int.MaxValue));
        }

        /// <summary>
        /// Fisher-Yates shuffle: each swap picks k from 0 to n inclusive. Lists of 0 or 1 items are
        /// left unchanged.
        /// </summary>
        private void Shuffle<T>(List<T> list, int seed) {
            var random = new Random(seed);
            var n = list.Count;
            while (n > 1) {
                n--;
                var k = random.Next(n + 1);
                var value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
    }
}
