/*
 * Reads the local player's name and Elo from the global game state, and builds arena room info
 * from the active profile, the game database and a new random seed. Every call resolves its models
 * and services through GlobalContext, so these must be registered before any method runs.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;

namespace Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Services
{
	public class MatchmakingService : IService
	{
		public string GetPlayerName() {
			return GlobalContext.GetModel<IGameState>().PlayerName;
		}

		public ObscuredInt GetLocalPlayerElo() {
			return GlobalContext.GetModel<IGameState>().Profile.ActiveCharacter.Elo;
		}

		public ArenaMatchRoomInfo CreateRoomInfo(IGameMode gameMode) {
			GameDatabase database = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
			PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
			
			// Each call draws a new seed. The area indices are looked up from the profile's
			// definition ids, and PlayerLifeTime is fixed at 1000.
			return new ArenaMatchRoomInfo(gameMode) {
				Seed = GlobalContext.GetService<RandomGenerator>().GenerateSeed(),
				PlayerLifeTime = 1000,
				Elo = profile.ActiveCharacter.Elo,
				AreaIndex = database.GetAreaIndex(profile.AreaDefinitionId.Value),
				CharacterAreaIndex = database.GetCharacterAreaIndex(profile.CharacterDefinitionId),
				GameModeId = gameMode.Id
			};
		}
	}
}
