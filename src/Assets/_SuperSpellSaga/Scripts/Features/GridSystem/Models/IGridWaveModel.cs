/*
 * Model contract for wave spawning state: whether waves spawn automatically, the current wave
 * index, and a default and per-player card count.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models {
	public interface IGridWaveModel : IModel {
		ObscuredBool AutoSpawnWaves { get; }
		ObscuredInt WaveIndex { get; }
		ObscuredInt DefaultWaveCardCount { get; }

		/// <summary>
		/// Takes a player, so the count can differ from DefaultWaveCardCount for each player.
		/// </summary>
		ObscuredInt GetWaveCardCount(PlayerId player);
	}
}
