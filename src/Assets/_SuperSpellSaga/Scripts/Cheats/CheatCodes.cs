/*
 * Defines the command string for each cheat as a compile-time constant, so any code that compares
 * or sends these commands can use one shared constant instead of repeating the literal.
 */
namespace Assets._SuperSpellSaga.Scripts.Cheats {
	public static class CheatCodes {
		/// <summary>
		/// C# inlines const strings into the assemblies that reference them, so changing a value
		/// means rebuilding those assemblies too.
		/// </summary>
		public const string GetCurrency = "getCurrency";
		public const string GetHardCurrency = "getHardCurrency";
		/// <summary>
		/// Constant names and string values do not always match, for example UnlockAllHeroes is
		/// "unlockHeroes", so matching must use the value.
		/// </summary>
		public const string UnlockAllHeroes = "unlockHeroes";
		public const string UnlockAllSpellsForAllHeroes = "unlockSpells";
		public const string GotoNextArea = "nextArea";
		public const string UnlockDevHeroes = "unlockDevHeroes";
		public const string GetSpellPointsToActiveHero = "spellPointsForActiveHero";
		public const string WinMatch = "winMatch";
		public const string LoseMatch = "loseMatch";
		public const string ResetWinCountReward = "resetWinCountReward";
		public const string FinishWinCountReward = "finishWinCountReward";
		public const string LevelUpActiveHero = "levelUpActiveHero";
		public const string GetQuest = "getQuest";
		public const string GetInstantReward = "getInstantReward";
		public const string MaxLevelOfActiveHero = "maxLevelOfActiveHero";
		public const string UnlockFriendBonusReward = "unlockFriendBonus";
		public const string AddFriendBonusScore = "addFriendBonusScore";
		public const string UnlockBossStage = "unlockBossStage";
		public const string UnlockNextStage = "unlockNextStage";
		public const string ResetFreeKeysPackage = "resetFreeKeysPackage";
		public const string ResetFreeSpellbookPackage = "resetFreeSpellbookPackage";
	}
}
