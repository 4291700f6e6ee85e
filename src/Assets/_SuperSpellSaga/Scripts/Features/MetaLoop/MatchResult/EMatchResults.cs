/*
 * Outcome of a match; the default value 0 is Victory, so an unset field reads as a win.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchResult
{
	public enum EMatchResults
	{
		Victory,
		Draw,
		Defeat
	}
}
