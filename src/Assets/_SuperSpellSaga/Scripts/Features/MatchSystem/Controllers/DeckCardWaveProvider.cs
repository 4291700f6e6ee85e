/*
 * Builds each grid wave for a player: some slots carry spell cards, the rest carry mana drops, and
 * every entry gets a spawn column. GetWaveCards walks spell categories from the highest level
 * down. For each one it asks GetAndMarkNextWaveIndex for a wave size that fits the spell slots
 * still free. SpawnWave then visits slots in random order and turns each into a spell card drawn
 * through GetScheduledSpellCard or a mana drop from CreateManaBucketEntry. One seeded
 * RandomGenerator drives every choice, and per-category wave history, the scheduled card queue and
 * the mana bag persist for the provider's lifetime.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Controllers {
    using System;
    using System.Collections.Generic;

    using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
    using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
    using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
    using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
    using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
    using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
    using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
    using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Services;
    using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
    using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
    using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
    using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
    using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Api;
    using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;

    using CodeStage.AntiCheat.ObscuredTypes;

    using GameToolBox.GameUtilities.Pooling.impl;

    using GameUtilities.Communication.Registries.impl;

    using UnityEngine;

    using UnityUtilities.Extensions;

    public class DeckCardWaveProvider : ICardWaveProvider {
        /// <summary>
        /// Every card of the deck, copied once in the constructor; each refill of scheduledCards is
        /// drawn from here.
        /// </summary>
        private readonly List<ISpellCard> cards;

        /// <summary>
        /// Shuffled queue of cards waiting to be dealt; cards are taken from the end, and a
        /// category is refilled only when none of its cards remain queued.
        /// </summary>
        private readonly List<ISpellCard> scheduledCards;

        private readonly RandomGenerator randomizer;

        /// <summary>
        /// Wave indices already used by each category, created on first use and kept across all
        /// later waves.
        /// </summary>
        private readonly Dictionary<SpellCategoryDefinition, SpawnWaveIndex> categoryWaveIndicies;

        private readonly List<SpellCategoryDefinition> orderedSpellCategories;

        /// <summary>
        /// Remaining positions of the current mana drop cycle; one random position is removed per
        /// mana drop, and the list is refilled when empty.
        /// </summary>
        private readonly List<int> manaIndexList;

        public DeckCardWaveProvider(ISpellCardDeck deck, ObscuredInt seed) {
            this.cards = new List<ISpellCard>();
            deck.GetCards(this.cards);
            this.scheduledCards = new List<ISpellCard>();
            this.categoryWaveIndicies = new Dictionary<SpellCategoryDefinition, SpawnWaveIndex>();
            this.manaIndexList = new List<int>();
            this.orderedSpellCategories = new List<SpellCategoryDefinition>();
            this.randomizer = new RandomGenerator(seed);
        }

        public IEnumerable<GridEntrySpawnVO> GetWaveCards(GridWaveVO waveVo) {
            // At most CardAmount - 1 slots go to spells, so a full wave leaves at least one slot
            // for mana. Example: CardAmount 5 gives 4 spell slots; if the first eligible category
            // picks a wave of 3, the next may add at most 1.
            var columnSpellCount = waveVo.CardAmount - 1;

            var waveSpells = new List<SpellCategoryDefinition>();
            foreach (var category in this.GetOrderedSpellCategories()) {
                // Categories above the player's level are skipped; because the list is ordered
                // highest level first, higher categories claim slots before lower ones.
                if (category.Level <= waveVo.Player.Level) {
                    var maxSpellCount = columnSpellCount - waveSpells.Count;
                    var waveIndex = this.GetAndMarkNextWaveIndex(category, maxSpellCount);
                    // -1 means no unused wave index of this category fits the remaining slots, so
                    // it adds nothing to this wave.
                    if (waveIndex >= 0) {
                        var spellCount = category.CardWaves[waveIndex % category.CardWaves.Length];
                        while (spellCount-- > 0) {
                            waveSpells.Add(category);
                        }
                    }
                }
            }

            // SpawnWave is an iterator, so slot shuffling, card draws and column picks happen only
            // when the result is enumerated, and again on every further enumeration.
            return this.SpawnWave(waveVo, waveSpells);
        }

        private IEnumerable<GridEntrySpawnVO> SpawnWave(GridWaveVO waveVo, List<SpellCategoryDefinition> waveSpells) {
            var spawnIndicies = new List<int>();
            for (var i = 0; i < waveVo.CardAmount; i++) {
                spawnIndicies.Add(i);
            }

            // Slot i becomes a spell of category waveSpells[i] when i lies inside waveSpells and a
            // mana drop otherwise; random visiting order spreads spells through the output
            // sequence.
            while (spawnIndicies.Count > 0) {
                var spawnIndex = this.randomizer.GetRandom(spawnIndicies);
                spawnIndicies.Remove(spawnIndex);

                BucketEntry entry = null;
                if (spawnIndex < waveSpells.Count) {
                    var spell = this.GetScheduledSpellCard(waveSpells[spawnIndex]);
                    if (spell != null) {
                        entry = new BucketEntry(spell);
                    }
                }
                else {
                    entry = this.CreateManaBucketEntry(waveVo);
                }

                // A slot whose category has no card in the deck, or whose mana drop resolves to
                // nothing, is dropped, so a wave can yield fewer than CardAmount entries.
                if (entry != null) {
                    yield return this.SpawnEntry(waveVo, entry);
                }
            }
        }

        private GridEntrySpawnVO SpawnEntry(GridWaveVO waveVo, BucketEntry entry) {
            var nextX = -1;
            var attachment = this.CreateAttachment(entry);
            var grid = GlobalContext.GetModel<IGridModel>().GetGrid(waveVo.Player);

            // Outside tutorial games, when HasMatchCount(grid, 1) is false, the new entry is
            // steered next to an existing entry that IsSpellMatchSimple pairs it with.
            if (!(GlobalContext.GetModel<IMatchConfigurationModel>().GameMode is TutorialGameModeDefinition)) {
                if (!GlobalContext.GetService<GridService>().HasMatchCount(grid, 1)) {
                    var entries = ListPool<GridEntry>.GetCopy(grid.GetEntries());
                    // Entries are tried in random order without stopping at the first hit, so the
                    // column of the last matching entry that has an empty neighbour wins.
                    while (entries.Count > 0) {
                        var gridEntry = entries[this.randomizer.Range(0, entries.Count)];
                        entries.Remove(gridEntry);
                        var neighborCoordinate = GlobalContext.GetService<GridService>().GetEmptyNeighborCoordinate(grid, gridEntry);
                        if (neighborCoordinate != null) {
                            if (GlobalContext.GetService<GridService>().IsSpellMatchSimple(gridEntry.Attachment, attachment)) {
                                nextX = neighborCoordinate.X;
                            }
                        }

                    }

                    ListPool<GridEntry>.Pool(entries);
                }
            }

            // Without a steering target, or in tutorial mode, a random column that still has room
            // is used.
            if (nextX < 0) {
                nextX = this.GetRandomFillableColumn(grid);
            }

            var findSpawnCoordinate = GlobalContext.GetService<GridService>().FindSpawnCoordinate(grid, nextX);

            return new GridEntrySpawnVO(ESpawnSources.Wave, waveVo.Player, waveVo.Player, attachment) {
                CoordinateX = findSpawnCoordinate.X,
                CoordinateY = findSpawnCoordinate.Y
            };
        }

        /// <summary>
        /// Chooses the next entry of category.CardWaves for this category, skipping indices already
        /// used and wave sizes larger than maxSpellCount, and records the choice.
        /// </summary>
        private int GetAndMarkNextWaveIndex(SpellCategoryDefinition category, int maxSpellCount) {
            SpawnWaveIndex spawnWaveIndex;
            if (this.categoryWaveIndicies.ContainsKey(category)) {
                spawnWaveIndex = this.categoryWaveIndicies[category];
            }
            else {
                spawnWaveIndex = new SpawnWaveIndex();
                this.categoryWaveIndicies.Add(category, spawnWaveIndex);
            }

            var waveIndex = 0;
            // The search window covers all used indices plus min unused ones, with min capped by
            // CardWavePickRandomness. Example: randomness 3 and used {0} give min 2 and maxIndex
            // 3, so the pick is index 1 or 2.
            var min = Mathf.Min(1 + spawnWaveIndex.indicies.Count, (int)category.CardWavePickRandomness);
            var maxIndex = min + spawnWaveIndex.indicies.Count;

            // This many unused indices are skipped before one can be taken; used indices do not
            // count toward the skip, while oversize unused ones do.
            var random = this.randomizer.Range(0, min);
            for (; waveIndex < maxIndex; ++waveIndex) {
                if (spawnWaveIndex.indicies.Contains(waveIndex) ||
                    category.CardWaves[waveIndex % category.CardWaves.Length] > maxSpellCount || random > 0) {
                    if (random > 0 && !spawnWaveIndex.indicies.Contains(waveIndex)) {
                        random--;
                    }
                    continue;
                }
                break;
            }

            // Only a successful pick is recorded; on -1 the history is unchanged and the same
            // window is searched on the next wave.
            if (waveIndex < maxIndex) {
                spawnWaveIndex.indicies.Add(waveIndex);
                return waveIndex;
            }

            return -1;
        }

        /// <summary>
        /// Returns the first category whose level equals the player's exactly, or null when none
        /// does.
        /// </summary>
        private SpellCategoryDefinition GetCurrentSpellCategory(GridWaveVO waveVo) {
            foreach (var category in this.GetOrderedSpellCategories()) {
                if (category.Level == waveVo.Player.Level) {
                    return category;
                }
            }

            return null;
        }

        private List<SpellCategoryDefinition> GetOrderedSpellCategories() {
            // Filled from the game database on first use and sorted by descending Level; the
            // cached list then serves every later wave.
            if (this.orderedSpellCategories.Count == 0) {
                this.orderedSpellCategories.AddRange(GlobalContext.GetModel<GameDatabaseModel>().Datbase.SpellCategories);
                this.orderedSpellCategories.Sort((a, b) => b.Level - a.Level);
            }

            return this.orderedSpellCategories;
        }

        private IGridEntryAttachment CreateAttachment(BucketEntry bucketEntry) {
            IGridEntryAttachment attachment;
            if (bucketEntry.Spell != null) {
                attachment = new SpellEntryAttachment(bucketEntry.Spell);
            }
            else {
                attachment = new ManaEntryAttachment(bucketEntry.Mana);
            }
            return attachment;
        }

        /// <summary>
        /// Deals a card of the given category by removing and returning the last queued card of
        /// that category.
        /// </summary>
        private ISpellCard GetScheduledSpellCard(SpellCategoryDefinition category, bool isRetry = false) {
            var index = this.scheduledCards.Count;
            while (index-- > 0) {
                var card = this.scheduledCards[index];
                if (card.SpellDefinition.Category.Id == category.Id) {
                    this.scheduledCards.RemoveAt(index);
                    return card;
                }
            }

            // When none is queued, every deck card of that category is inserted at a random queue
            // position and the lookup runs once more; the retry flag stops recursion and gives
            // null when the deck holds no such card.
            if (!isRetry) {
                foreach (var card in this.cards) {
                    if (card.SpellDefinition.Category.Id == category.Id) {
                        if (this.scheduledCards.Count == 0) {
                            this.scheduledCards.Add(card);
                        }
                        else {
                            var rand = this.randomizer.Range(0, this.scheduledCards.Count + 1);
                            this.scheduledCards.Insert(rand, card);
                        }
                    }
                }

                return this.GetScheduledSpellCard(category, true);
            }

            return null;
        }

        /// <summary>
        /// Draws from the player's ManaDropCycle like a bag: each cycle position is used once
        /// before the index list is refilled.
        /// </summary>
        private BucketEntry CreateManaBucketEntry(GridWaveVO wave) {
            var manaDefinitions = wave.Player.TheCharacterDefinition.SpellTree.ManaDropCycle;
            if (manaDefinitions.Length > 0) {
                if (this.manaIndexList.Count == 0) {
                    var index = manaDefinitions.Length;
                    while (index-- > 0) {
                        this.manaIndexList.Add(index);
                    }
                }

                var nextManaIndex = this.randomizer.GetRandom(this.manaIndexList);

                this.manaIndexList.Remove(nextManaIndex);

                var wildCards = manaDefinitions[nextManaIndex];

                // A null cycle entry acts as a wildcard, resolved from what is currently on the
                // grid.
                if (wildCards == null) {
                    wildCards = this.GetManaWildCard(wave);
                }

                if (wildCards != null) {
                    return new BucketEntry(wildCards);
                }
            }
            else {
                // With an empty cycle nothing is produced, and SpawnWave skips the slot.
                Debug.LogError("No mana drops are defined for spell tree: " + wave.Player.TheCharacterDefinition.SpellTree.name);
            }
            return null;
        }

        /// <summary>
        /// Picks the cycle's mana type that is least present on the player's grid, counting spell
        /// and mana attachments alike by mana Id.
        /// </summary>
        private ManaDefinition GetManaWildCard(GridWaveVO wave) {
            var entries = GlobalContext.GetModel<IGridModel>().GetGrid(wave.Player).GetEntries();
            var manaCountMap = new Dictionary<int, int>();

            foreach (var gridEntry in entries) {
                ManaDefinition countedMana = null;
                if (gridEntry.Attachment is SpellEntryAttachment) {
                    var spell = (SpellEntryAttachment) gridEntry.Attachment;
                    countedMana = spell.ManaType;
                }
                if (gridEntry.Attachment is ManaEntryAttachment) {
                    var manaEntryAttachment = (ManaEntryAttachment) gridEntry.Attachment;
                    countedMana = manaEntryAttachment.ManaType;
                }
                if (countedMana != null) {
                    if (!manaCountMap.ContainsKey(countedMana.Id)) {
                        manaCountMap.Add(countedMana.Id, 0);
                    }
                    manaCountMap[countedMana.Id]++;
                }
            }

            var manaDropCycle = new List<ManaDefinition>();
            var min = 1000;
            ManaDefinition minMana = null;
            foreach (var mana in wave.Player.TheCharacterDefinition.SpellTree.ManaDropCycle) {
                if (mana != null) {
                    manaDropCycle.Add(mana);
                    var manaAmount = 0;
                    manaCountMap.TryGetValue(mana.Id, out manaAmount);

                    // A tie with the current minimum clears the pick, but a later strictly smaller
                    // count sets it again. Example: counts A 2, B 2, C 1 give C, while A 1, B 1
                    // give a random choice. A mana listed twice in the cycle ties with itself.
                    if (manaAmount < min) {
                        min = manaAmount;
                        minMana = mana;
                    }
                    else if (manaAmount == min) {
                        minMana = null;
                    }
                }
            }
            if (minMana != null) {
                return minMana;
            }
            // The random fallback draws over the non-null cycle entries, so a mana listed more
            // than once is proportionally more likely.
            return this.randomizer.GetRandom(manaDropCycle);
        }

        private ObscuredInt GetRandomFillableColumn(IGameGrid grid) {
            return GetRandomFillableColumn(grid, this.randomizer);
        }

        /// <summary>
        /// On a full grid any column from 0 up to Width is drawn; otherwise one of the columns
        /// GridService reports as free, from a pooled list returned before the result.
        /// </summary>
        public static ObscuredInt GetRandomFillableColumn(IGameGrid grid, RandomGenerator randomizer) {
            if (grid.IsFull) {
                return randomizer.Range(0, grid.Width);
            }

            var columns = ListPool<ObscuredInt>.Get();
            columns.AddRange(GlobalContext.GetService<GridService>().GetFreeColumns(grid));

            var next = columns[randomizer.Range(0, columns.Count)];
            columns.Pool();
            return next;
        }


        /// <summary>
        /// Holds exactly one of a spell card or a mana definition; CreateAttachment checks Spell
        /// first.
        /// </summary>
        private class BucketEntry {
            public readonly ISpellCard Spell;

            public readonly ManaDefinition Mana;

            public BucketEntry(ISpellCard spell) {
                this.Spell = spell;
                this.Mana = null;
            }

            public BucketEntry(ManaDefinition mana) {
                this.Mana = mana;
                this.Spell = null;
            }
        }

        /// <summary>
        /// Wave indices of one category that have already been used; nothing in this class clears
        /// them.
        /// </summary>
        private class SpawnWaveIndex {
            public List<int> indicies = new List<int>();
        }
    }
}
