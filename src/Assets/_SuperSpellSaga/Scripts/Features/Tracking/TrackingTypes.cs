/*
 * String names of tracking events, grouped by area. Each value is its constant's name written in
 * PascalCase. Because these are const strings, their values are copied into calling code at
 * compile time, so changing a value requires callers to be recompiled.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Tracking
{
    public static class TrackingTypes
    {
        /// <summary>
        /// Tutorial level start and finish, plus tutorial progress.
        /// </summary>
        public const string TUTORIAL_LEVEL_START = "TutorialLevelStart";
        public const string TUTORIAL_LEVEL_FINISH = "TutorialLevelFinish";
        public const string TUTORIAL_PROGRESS = "TutorialProgress";

        /// <summary>
        /// Start and finish events for areas and for stages.
        /// </summary>
        public const string AREA_START = "AreaStart";
        public const string AREA_FINISH = "AreaFinish";
        public const string STAGE_START = "StageStart";
        public const string STAGE_FINISH = "StageFinish";
        
        /// <summary>
        /// Match outcomes, with one event for a win and one for a loss.
        /// </summary>
        public const string MATCH_WON = "MatchWon";
        public const string MATCH_LOST = "MatchLost";

        /// <summary>
        /// Collection events for win-count rewards, idle rewards and hero keys.
        /// </summary>
        public const string COLLECTED_WIN_COUNT_REWARD = "CollectedWinCountReward";
        public const string COLLECTED_IDLE_REWARD = "CollectedIdleReward";
        public const string COLLECTED_HERO_KEYS = "CollectedHeroKeys";
        
		public const string QUEST_STARTED 		 = "QuestStarted";
		public const string QUEST_REWARD_COLLECTED = "QuestRewardCollected";
        
        public const string INSTANT_REWARD_COLLECTED = "InstantRewardCollected";
        public const string BOUGHT_PACKAGE = "BoughtPackage";
        public const string PURCHASED_IN_APP = "PurchasedInApp";
        public const string PURCHASED_IN_APP_VERIFIED = "PurchasedInAppVerified";

        /// <summary>
        /// Spell upgrades, and hero runes and both currencies as they are received or consumed.
        /// </summary>
        public const string SPELL_UPGRADE = "SpellUpgrade";
        public const string HERO_RUNES_RECEIVED = "HeroRunesReceived";
        public const string HERO_RUNES_CONSUMED = "HeroRunesConsumed";
        public const string SOFT_CURRENCY_RECEIVED = "SoftCurrencyReceived";
        public const string SOFT_CURRENCY_CONSUMED = "SoftCurrencyConsumed";
        public const string HARD_CURRENCY_RECEIVED = "HardCurrencyReceived";
        public const string HARD_CURRENCY_CONSUMED = "HardCurrencyConsumed";
    }
}
