/*
 * Picks the arena of one match participant. Each player draws one float from their own match
 * randomizer, and the highest draw wins. That player's profile AreaId selects the area whose arena
 * asset path is returned. Each call consumes one value from every player's generator, so results
 * depend on the seeds and on earlier draws.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl
{
	[CreateAssetMenu(fileName = "RandomOfParticipantsArenaProvider",
		menuName = "SuperSpellSaga/Arenas/Random arena of participants", order = 1)]
	public class RandomOfParticipantsArenaProvider : AArenaProviderDefinition
	{
		public RandomOfParticipantsArenaProvider() {}

		public override string GetArenaAssetPath()
		{
			IPlayerModel gameModel = GlobalContext.GetModel<IPlayerModel>();
			SuperSpellPlayer player = SelectPlayer(gameModel.GetPlayers());
			var area = GlobalContext.GetService<MapProgressService>().GetAreaDefinition(player.PlayerProfile.AreaId);
			return area.ArenaAssetPath;
		}

		/// <summary>
		/// Iterates in list order, drawing exactly once per player even after a leader is found, so
		/// every generator advances by one.
		/// </summary>
		private SuperSpellPlayer SelectPlayer(List<SuperSpellPlayer> players)
		{
			SuperSpellPlayer selectedPlayer = null;
			float maxValue = -1;
			IMatchRandomizeModel randomModel = GlobalContext.GetModel<IMatchRandomizeModel>();
			foreach (SuperSpellPlayer player in players)
			{
				var random = randomModel.GetRandomizer(player);
				float value = random.NextFloat();
				// The null check makes the first player the initial leader whatever it draws. Only
				// a strictly greater value replaces the leader, so ties keep the earlier player.
				// Example: draws 0.3, 0.8, 0.8 select the second player.
				if (selectedPlayer == null || value > maxValue)
				{
					selectedPlayer = player;
					maxValue = value;
				}
			}

			return selectedPlayer;
		}
	}
}
