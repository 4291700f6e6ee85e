/*
 * Asset holding the grid size of a match and its card-wave settings, stored as ObscuredInt values
 * with defaults of a 4 by 4 grid, 3 cards and an interval of 8.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes
{
    [CreateAssetMenu(fileName = "MatchGridDefinition", menuName = "SuperSpellSaga/Game Modes/Grid Definition", order = 1)]
    public class MatchGridDefinition : ScriptableObject
    {
        [SerializeField]
        private ObscuredInt gridWidth = 4;

        [SerializeField]
        private ObscuredInt gridHeight = 4;

        [SerializeField]
        private ObscuredInt waveCardCount = 3;

        [SerializeField]
        private ObscuredInt waveTurnInterval = 8;

        public ObscuredInt GridWidth
        {
            get{ return gridWidth; }
        }

        public ObscuredInt GridHeight
        {
            get{ return gridHeight; }
        }

        public ObscuredInt GridSize
        {
            // Multiplies the two dimensions as plain ints and converts the product back, so the
            // default 4 by 4 grid gives 16 cells.
            get { return (int)gridWidth * (int)gridHeight; }
        }

        public ObscuredInt WaveCardCount
        {
            get { return waveCardCount; }
        }

        public ObscuredInt WaveTurnInterval
        {
            get { return waveTurnInterval; }
        }
    }
}
