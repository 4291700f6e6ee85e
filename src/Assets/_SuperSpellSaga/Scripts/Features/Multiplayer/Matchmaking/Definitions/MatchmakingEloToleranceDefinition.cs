/*
 * Asset listing elo tolerance ranges; each range's minTolerance and maxTolerance bound the elo
 * distance that ArenaMatchRoomInfo.CreateSqlQuery interpolates.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Definitions
{
	[CreateAssetMenu(fileName = "MatchmakingEloToleranceDefinition_", menuName = "SuperSpellSaga/Matchmaking/Matchmaking EloTolerance Definition", order = 1)]
    public class MatchmakingEloToleranceDefinition : ScriptableObject
    {
        [SerializeField] private EloToleranceRange[] toleranceRanges;

        #region Properties
        public EloToleranceRange[] ToleranceRanges => toleranceRanges;
        #endregion

        #region Public Methods
        /// <summary>
        /// Scans from the end for the last entry whose rangeMin is at most elo; with rangeMin
        /// ascending, rangeMins 0, 1000 and 2000 give index 1 for an elo of 1500. If none match it
        /// returns the first entry; an empty array throws.
        /// </summary>
        public EloToleranceRange GetToleranceRange(ObscuredInt elo)
        {
            int i = toleranceRanges.Length;

            while(i-- > 0)
            {
                if(toleranceRanges[i].rangeMin <= elo)
                {
                    return toleranceRanges[i];
                }
            }

            return toleranceRanges[0];
        }
        #endregion

        [System.Serializable]
        public struct EloToleranceRange
        {
            [SerializeField] public ObscuredInt rangeMin;
            [SerializeField] public ObscuredInt minTolerance;
            [SerializeField] public ObscuredInt maxTolerance;
        }
    }
}
