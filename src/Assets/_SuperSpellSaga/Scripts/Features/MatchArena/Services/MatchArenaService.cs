/*
 * Wraps the scene's ArenaProjector and exposes lookups of a player's character projector and its
 * world position.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Views;
using GameUtilities.Communication.Services.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchArena.Services
{
	public class MatchArenaService : IService
	{
		private readonly ArenaProjector arenaProjector;

		public MatchArenaService(ArenaProjector projector)
		{
			arenaProjector = projector;
		}

		public ArenaProjector ArenaProjector => arenaProjector;

		/// <summary>
		/// Reads the transform position of the character projector at call time, so the result
		/// follows that object as it moves in the scene.
		/// </summary>
		public UnityEngine.Vector3 GetPlayerPosition(SuperSpellPlayer player)
		{
			return GetCharacterProjector(player).transform.position;
		}

		public ArenaCharacterProjector GetCharacterProjector(SuperSpellPlayer player)
		{
			return arenaProjector.GetCharacterProjector(player);
		}
	}
}
