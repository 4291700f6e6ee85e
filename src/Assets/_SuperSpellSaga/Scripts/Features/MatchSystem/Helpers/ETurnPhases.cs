/*
 * Points within a turn, with start and end each bracketed by pre and post steps, used as
 * registration keys in ITurnPhaseModel.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers
{
	public enum ETurnPhases
	{
		PreTurnStart,
		TurnStart,
		PostTurnStart,
		PreTurnEnd,
		TurnEnd,
		PostTurnEnd
	}
}
