/*
 * Answers queries about players' game grids: finding entries, picking free columns or spawn cells,
 * and checking whether spell entries sit next to matching neighbours. Grids come either from the
 * GridModel given to the constructor or from IGameGrid arguments. Every random choice uses the
 * match randomizer of the grid's owner, so picks follow that player's random sequence. Matching
 * builds a two-entry SpellChain and defers to the rule set in the player input model.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Services
{
    public class GridService : IService
    {
        private readonly GridModel model;

        public GridService(GridModel model)
        {
            this.model = model;
        }

        public IGameGrid GetLocalPlayerGrid()
        {
            var playerModel = GlobalContext.GetModel<IPlayerModel>();
            var playerId = playerModel.GetLocalPlayer();

            return model.GetGrid(playerId);
        }

        /// <summary>
        /// Linear scan over the grid's entries; null when no entry carries the id.
        /// </summary>
        public IGridEntry GetEntryById(IGameGrid grid, ObscuredInt entryId)
        {
            foreach (var entry in grid.GetEntries())
            {
                if (entry.Id == entryId)
                {
                    return entry;
                }
            }

            return null;
        }

        /// <summary>
        /// Lazy: each column is tested only when the sequence is enumerated that far.
        /// </summary>
        public IEnumerable<ObscuredInt> GetFreeColumns(IGameGrid grid)
        {
            for (int i = 0; i < grid.Width; i++)
            {
                if (!grid.IsColumnFull(i))
                {
                    yield return i;
                }
            }
        }

        public int GetRandomFillableColumn(IGameGrid grid)
        {
            var randomizer = GlobalContext.GetModel<IMatchRandomizeModel>().GetRandomizer(grid.Owner);

            // A full grid has no free column, so any column is picked.
            if (grid.IsFull)
            {
                return randomizer.Range(0, grid.Width);
            }

            // Pooled list of the free columns, returned to the pool once the pick has been read
            // from it.
            var freeColumns = ListPool<ObscuredInt>.Get();
            freeColumns.AddRange(GlobalContext.GetService<GridService>().GetFreeColumns(grid));
            var result = freeColumns[randomizer.Range(0, freeColumns.Count)];
            freeColumns.Pool();

            return result;
        }

        /// <summary>
        /// Counts every spell entry that has at least one matching neighbour and returns as soon as
        /// the count reaches the target. Two adjacent matching spells count as two, so one such
        /// pair meets a target of 2. With no spell attachments the result is false, even for a
        /// target of 0.
        /// </summary>
        public ObscuredBool HasMatchCount(IGameGrid grid, ObscuredInt requiredMatchCount)
        {
            var matchesCount = 0;

            var spellEntryAttachments = grid.GetSpecificAttachments<SpellEntryAttachment>();

            foreach (var attachment in spellEntryAttachments)
            {
                var match = HasSpellMatch(grid, attachment.GridEntry);
                if (match)
                {
                    matchesCount++;
                    if (matchesCount >= requiredMatchCount)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Looks at (X, Y+1), (X-1, Y) and (X+1, Y), never (X, Y-1). Returns one of the empty cells
        /// at random, or null if none is empty.
        /// </summary>
        public GridCoordinateVO GetEmptyNeighborCoordinate(IGameGrid grid, IGridEntry entry)
        {
            var neighbors = new List<GridCoordinateVO>();
            AddEmptyNeighbor(grid, neighbors, entry.Coordinates.X, entry.Coordinates.Y + 1);
            AddEmptyNeighbor(grid, neighbors, entry.Coordinates.X - 1, entry.Coordinates.Y);
            AddEmptyNeighbor(grid, neighbors, entry.Coordinates.X + 1, entry.Coordinates.Y);

            if (neighbors.Count > 0)
            {
                var randomizer = GlobalContext.GetModel<IMatchRandomizeModel>().GetRandomizer(grid.Owner);
                return neighbors[randomizer.Range(0, neighbors.Count)];
            }

            return null;
        }

        private static void AddEmptyNeighbor(IGameGrid grid, ICollection<GridCoordinateVO> list, ObscuredInt x, ObscuredInt y)
        {
            // X is bounded on both sides but Y only from above, since the only caller passes the
            // entry's own row or Y+1.
            if (x < 0 || x >= grid.Width || y >= grid.Height)
            {
                return;
            }

            var entry = grid.GetEntry(x, y);

            if (entry == null)
            {
                list.Add(new GridCoordinateVO(x, y));
            }
        }

        /// <summary>
        /// Tests the four orthogonal neighbours in order and stops at the first match. IsSpellMatch
        /// turns an empty neighbour into false.
        /// </summary>
        public ObscuredBool HasSpellMatch(IGameGrid grid, IGridEntry a)
        {
            return IsSpellMatch(a, grid.GetEntry(a.Coordinates.X - 1, a.Coordinates.Y))
                || IsSpellMatch(a, grid.GetEntry(a.Coordinates.X + 1, a.Coordinates.Y))
                || IsSpellMatch(a, grid.GetEntry(a.Coordinates.X, a.Coordinates.Y - 1))
                || IsSpellMatch(a, grid.GetEntry(a.Coordinates.X, a.Coordinates.Y + 1));
        }

        /// <summary>
        /// True when both attachments share a mana id and at least one is a SpellEntryAttachment;
        /// both arguments must be non-null.
        /// </summary>
        public ObscuredBool IsSpellMatchSimple(IGridEntryAttachment a, IGridEntryAttachment b)
        {
            var attachmentA = a as SpellEntryAttachment;
            var attachmentB = b as SpellEntryAttachment;
            var manaMatch = a.ManaType.Id == b.ManaType.Id;

            if (manaMatch && (attachmentA != null || attachmentB != null))
            {
                return true;
            }

            return false;
        }
        
        public ObscuredBool IsSpellMatch(IGridEntry a, IGridEntry b)
        {
            if (b == null)
            {
                return false;
            }

            // The chain belongs to the owner of a's grid. The rule set then judges whether a
            // followed by b is a valid chain, with true passed as its second argument.
            var chain = new SpellChain(a.Grid.Owner);
            chain.Entries.Add(a);
            chain.Entries.Add(b);

            var model = GlobalContext.GetModel<IMatchPlayerInputModel>();

            return model.SpellChainRuleSet.IsSpellChainValid(chain, true);
        }

        /// <summary>
        /// Entries are read from the player's grid in the model. Empty coordinates are skipped, so
        /// the result can be shorter than the input.
        /// </summary>
        public IEnumerable<IGridEntry> GetEntries(SuperSpellPlayer player, IEnumerable<GridCoordinateVO> coordinates)
        {
            var grid = model.Grids[player];
            var result = new List<IGridEntry>();

            foreach (var coordinate in coordinates)
            {
                var entry = grid.GetEntry(coordinate);
                if (entry != null)
                {
                    result.Add(entry);
                }
            }

            return result;
        }

        /// <summary>
        /// Collects the empty columns of the row and picks one with the owner's randomizer, or
        /// returns -1 when the row has none. The pooled list is given back before returning.
        /// </summary>
        public ObscuredInt GetEmptyColumnInRow(IGameGrid grid, int row)
        {
            var randomizer = GlobalContext.GetModel<IMatchRandomizeModel>().GetRandomizer(grid.Owner);
            var emptyIndices = ListPool<int>.Get();

            for (int i = 0; i < grid.Width; i++)
            {
                var entry = grid.GetEntry(i, row);
                if (entry == null)
                {
                    emptyIndices.Add(i);
                }
            }

            var index = -1;

            if (emptyIndices.Count > 0)
            {
                index = emptyIndices[randomizer.Range(0, emptyIndices.Count)];
            }

            ListPool<int>.Pool(emptyIndices);

            return index;
        }

        /// <summary>
        /// Walks from row Height-1 toward row 0 while cells are empty and stops at the first
        /// occupied one. Example with Height 5 and entries at rows 0 and 1: rows 4, 3 and 2 are
        /// empty, row 1 stops the walk, and the result is 2. In a full column yIndex is never
        /// updated, so the check below returns -1; a fully empty column gives 0.
        /// </summary>
        public ObscuredInt GetEmptyRowInColumn(IGameGrid grid, int column)
        {
            var yIndex = grid.Height - 1;

            for (int i = yIndex; i >= 0; i--)
            {
                var entry = grid.GetEntry(column, i);
                if (entry == null)
                {
                    yIndex = i;
                }
                else
                {
                    break;
                }
            }

            if (grid.GetEntry(column, yIndex) != null)
            {
                return -1;
            }

            return yIndex;
        }

        /// <summary>
        /// Chooses a column with GetRandomFillableColumn, then the spawn row within it.
        /// </summary>
        public GridCoordinateVO FindSpawnCoordinate(IGameGrid grid)
        {
            var xIndex = GetRandomFillableColumn(grid);
            return FindSpawnCoordinate(grid, xIndex);
        }

        /// <summary>
        /// Same walk as GetEmptyRowInColumn but without the -1 case: a full column yields row
        /// Height-1 even though that cell is occupied.
        /// </summary>
        public GridCoordinateVO FindSpawnCoordinate(IGameGrid grid, int columnIndex)
        {
            var yIndex = grid.Height - 1;

            for (int i = yIndex; i >= 0; i--)
            {
                var entry = grid.GetEntry(columnIndex, i);
                if (entry == null)
                {
                    yIndex = i;
                }
                else
                {
                    break;
                }
            }

            return new GridCoordinateVO(columnIndex, yIndex);
        }
    }
}
