/*
 * Model contract for reading players: the local one, lookups by id or index, the player count, and
 * the highest hitpoint value across all players.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.api {
	public interface IPlayerModel : IModel {
		int PlayerCount { get; }
		SuperSpellPlayer GetLocalPlayer();
		List<SuperSpellPlayer> GetPlayers();
		SuperSpellPlayer GetPlayer(PlayerId playerId);
		SuperSpellPlayer GetPlayerByIndex(int index);
		/// <summary>
		/// Fills a collection the caller supplies, unlike the overload above that returns a List.
		/// </summary>
		void GetPlayers(ICollection<SuperSpellPlayer> container);
		ObscuredInt GetMaxHitpointsFromAllPlayers();
	}
}
