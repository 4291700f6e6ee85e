/*
 * Declares a model that exposes only whether the match is paused.
 */
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api
{
	public interface IMatchPauseModel : IModel
	{
		bool IsPaused { get; }
	}
}
