/*
 * Matchmaking tuning asset: a repeating pattern deciding forced bot matches, an elo tolerance
 * table, and minimum and maximum durations for forced bot, master and client phases.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Definitions
{
	[CreateAssetMenu(fileName = "MatchmakingDefinition_", menuName = "SuperSpellSaga/Matchmaking/Matchmaking - Definition", order = 1)]
    public class MatchmakingDefinition : ScriptableObject
    {
        [SerializeField] private ObscuredBool[] botMatchPattern;
        [SerializeField] private MatchmakingEloToleranceDefinition eloTolerance;

        [SerializeField] private ObscuredInt maxDurationForcedBot = 10;
        [SerializeField] private ObscuredInt maxDurationMaster = 10;
        [SerializeField] private ObscuredInt minDurationMaster = 5;
        [SerializeField] private ObscuredInt minDurationClient = 10;
        [SerializeField] private ObscuredInt maxDurationClient = 10;

        #region Properties
        public ObscuredInt MaxDurationForcedBot => maxDurationForcedBot;
        public ObscuredInt MaxDurationMaster => maxDurationMaster;
        public ObscuredInt MaxDurationClient => maxDurationClient;
        public ObscuredInt MinDurationMaster => minDurationMaster;
        public ObscuredInt MinDurationClient => minDurationClient;
        public MatchmakingEloToleranceDefinition EloTolerance => eloTolerance;
        #endregion

        #region Public Methods
        /// <summary>
        /// Cycles the pattern by match count. Example: a pattern of false, false, true gives true
        /// at count 5, since 5 % 3 = 2, and false at count -4, since abs(-4) % 3 = 1. A null or
        /// empty pattern always gives false.
        /// </summary>
        public ObscuredBool DoForceBotMatch(ObscuredInt matchCount)
        {
            if (botMatchPattern != null && botMatchPattern.Length > 0)
                return botMatchPattern[Mathf.Abs(matchCount) % botMatchPattern.Length];
            return false;
        }
        #endregion
    }
}
