using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchArena.Models
{
	/// <summary>
	/// The match's random generators, one a player, each from that player's seed.
	/// </summary>
	public interface IMatchRandomizeModel : IModel
	{
		RandomGenerator GetRandomizer(SuperSpellPlayer player);
	}
}
