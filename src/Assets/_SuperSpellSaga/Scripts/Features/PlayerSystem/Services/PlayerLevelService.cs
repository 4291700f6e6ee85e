using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Services.api;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services
{
    /// <summary>
    ///     Service that controls level incrementality for players throughout the match.
    /// </summary>
    public class PlayerLevelService : IService
    {
        private readonly MatchLevelingDefinition config;

        public PlayerLevelService(MatchLevelingDefinition config)
        {
            this.config = config;
        }

        /// <summary>
        ///     Returns the maximal level a player can reach.
        /// </summary>
        /// <returns></returns>
        public ObscuredInt GetMaximalPlayerLevel()
        {
            return config.MaximalPlayerLevel;
        }

        /// <summary>
        ///     Returns the amount of xp that is required for reaching the next level.
        /// </summary>
        /// <param name="player"></param>
        /// <returns></returns>
        public ObscuredInt GetRequiredXpPerLevel(SuperSpellPlayer player)
        {
            return config.GetRequiredLevelUpXp(player.Level);
        }

        /// <summary>
        ///     Returns the level progress for the next level for the specified player.
        /// </summary>
        /// <param name="player"></param>
        /// <returns></returns>
        public ObscuredFloat GetProgressOfNextLevel(SuperSpellPlayer player)
        {
            // XP is not clamped, so progress can exceed 1 right after a gain before the level-up
            // runs. A required XP of 0 makes this divide by zero in floating point.
            return player.XP / (float) GetRequiredXpPerLevel(player);
        }

        /// <summary>
        ///     Returns true if the player has max level.
        /// </summary>
        /// <param name="player"></param>
        /// <returns></returns>
        public ObscuredBool HasPlayerMaxLevel(SuperSpellPlayer player)
        {
            // This uses >=, so a level pushed past the maximum still counts as maxed.
            return player.Level >= GetMaximalPlayerLevel();
        }
    }
}
