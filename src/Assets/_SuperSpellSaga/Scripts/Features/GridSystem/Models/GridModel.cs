/*
 * Keeps match state per player: a grid each and a per-player counter held as an ObscuredInt, both
 * keyed through SuperSpellPlayerComparer. Interface callers get the grids only through a lazy
 * iterator and a null-returning lookup.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models
{
    public class GridModel : AModel, IGridModel
    {
        public readonly Dictionary<SuperSpellPlayer, GameGrid> Grids;
        public readonly Dictionary<SuperSpellPlayer, ObscuredInt> GridBlockedTurnCounter;

        public GridModel()
        {
            // Both dictionaries share this comparer, so one player key finds its entries in both.
            Grids = new Dictionary<SuperSpellPlayer, GameGrid>(SuperSpellPlayerComparer.Instance);

            GridBlockedTurnCounter = new Dictionary<SuperSpellPlayer, ObscuredInt>(SuperSpellPlayerComparer.Instance);
        }

        public MatchGridProjector GridProjector { get; set; }

        IEnumerable<IGameGrid> IGridModel.Grids
        {
            get
            {
                // Lazy yield: changing Grids mid-enumeration throws.
                foreach (GameGrid grid in Grids.Values)
                    yield return grid;
            }
        }

        public IGameGrid GetGrid(SuperSpellPlayer player)
        {
            // Missing player yields null, not an exception.
            return Grids.TryGetValue(player, out var result) ? result : null;
        }
    }
}
