/*
 * Coarse lifecycle state of a match, exposed alongside the finer EMatchPhases by IMatchStateModel.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers
{
	public enum EMatchStates
	{
		NotStarted,
		Running,
		Paused,
		FInished,
	}
}
