/*
 * Names the five kinds of match, which IGameMode reports through its MatchType property.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes {
	public enum EMatchTypes {
		FriendMatch,
		BossMatch,
		PvPMatch,
		BotMatch,
		TutorialMatch
	}
}
