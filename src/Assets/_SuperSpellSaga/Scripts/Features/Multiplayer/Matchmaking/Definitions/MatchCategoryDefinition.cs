/*
 * Editor-created asset holding one match category's tuning: a ranking, elo bounds, a map progress
 * reward and three bot tuning numbers. Every value except ranking is stored in an anti-cheat
 * obscured type. Each of their setters re-encrypts the new value under a newly generated key.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Definitions
{
	[CreateAssetMenu(fileName = "MatchCategoryDefinition_", menuName = "SuperSpellSaga/Meta/Match Category", order = 0)]
    public class MatchCategoryDefinition : ADefinition
    {
        /// <summary>
        /// Plain int, limited to 0..10 only in the inspector; the Ranking property converts to and
        /// from ObscuredInt.
        /// </summary>
        [SerializeField, Range(0, 10)] private int ranking;
        [SerializeField] private ObscuredInt minElo;
        [SerializeField] private ObscuredInt maxElo;
        [SerializeField] private ObscuredInt mapProgressReward;
        [SerializeField] private ObscuredFloat botPowerLevel;
        [SerializeField] private ObscuredFloat botHandicap;
        [SerializeField] private ObscuredFloat botRubberbandingMultiplier;

        #region Properties
        /// <summary>
        /// The setter stores a plain int, so unlike the other setters it applies no new key and no
        /// 0..10 limit.
        /// </summary>
        public ObscuredInt Ranking
        {
            get => ranking;
            set => ranking = value;
        }

        /// <summary>
        /// Assigning first and then calling ApplyNewCryptoKey leaves the same value encrypted under
        /// a fresh key.
        /// </summary>
        public ObscuredInt MinElo
        {
            get => minElo;
            set
            {
                minElo = value;
                minElo.ApplyNewCryptoKey();
            }
        }

        public ObscuredInt MaxElo
        {
            get => maxElo;
            set
            {
                maxElo = value;
                maxElo.ApplyNewCryptoKey();
            }
        }

        public ObscuredInt MapProgressReward
        {
            get => mapProgressReward;
            set
            {
                mapProgressReward = value;
                mapProgressReward.ApplyNewCryptoKey();
            }
        }

        public ObscuredFloat BotPowerLevel
        {
            get => botPowerLevel;
            set
            {
                botPowerLevel = value;
                botPowerLevel.ApplyNewCryptoKey();
            }
        }

        public ObscuredFloat BotHandicap
        {
            get => botHandicap;
            set
            {
                botHandicap = value;
                botHandicap.ApplyNewCryptoKey();
            }
        }

        public ObscuredFloat BotRubberbandingMultiplier
        {
            get => botRubberbandingMultiplier;
            set
            {
                botRubberbandingMultiplier = value;
                botRubberbandingMultiplier.ApplyNewCryptoKey();
            }
        }
        #endregion
    }
}
