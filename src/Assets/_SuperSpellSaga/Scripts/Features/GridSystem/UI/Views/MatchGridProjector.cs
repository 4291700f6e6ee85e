/*
 * Holds the scene references to both players' grid visualizers and to the spawn and destruction
 * visual providers. It maps a player to a grid: the local player gets the player grid, and any
 * other player gets the opponent grid.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Services;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
    public class MatchGridProjector :
        MonoBehaviour
    {
        [SerializeField]
        private GridVisualizer opponentGrid;

        [SerializeField]
        private GridVisualizer playerGrid;

        [SerializeField]
        private EntrySpawnVisualsProvider spawner;

        [SerializeField]
        private EntryDestructionVisualsProvider destroyer;

        public GridVisualizer OpponentGrid => opponentGrid;
        public GridVisualizer PlayerGrid => playerGrid;
        public EntrySpawnVisualsProvider Spawner => spawner;
        public EntryDestructionVisualsProvider Destroyer => destroyer;
        
        public GridVisualizer GetGrid(SuperSpellPlayer player)
        {
            return player.IsLocalPlayer ? playerGrid : opponentGrid;
        }
    }
}
