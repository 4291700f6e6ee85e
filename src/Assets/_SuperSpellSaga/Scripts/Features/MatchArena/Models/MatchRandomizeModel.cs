/*
 * Holds one RandomGenerator per player, with keys matched by SuperSpellPlayerComparer.
 * GetRandomizer creates and stores a generator seeded from the player's Seed on the first request.
 * Later calls for the same player therefore continue one shared sequence.
 */
using GameUtilities.Communication.Models.api;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchArena.Models
{
	public class MatchRandomizeModel : IMatchRandomizeModel, IModel
	{
		public readonly Dictionary<SuperSpellPlayer, RandomGenerator> PlayerRandomizers;

		public MatchRandomizeModel()
		{
			PlayerRandomizers = new Dictionary<SuperSpellPlayer, RandomGenerator>(SuperSpellPlayerComparer.Instance);
		}

		public RandomGenerator GetRandomizer(SuperSpellPlayer player)
		{
			// A miss creates the generator, so callers never get null here.
			if (!PlayerRandomizers.TryGetValue(player, out var generator))
			{
				generator = new RandomGenerator(player.Seed);
				PlayerRandomizers.Add(player, generator);
			}

			return generator;
		}
	}
}
