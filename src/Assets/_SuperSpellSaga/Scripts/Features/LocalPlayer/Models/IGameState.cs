/*
 * Model contract for the local player's identity and profile, plus a flag for whether the game
 * runs in offline mode.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models {
	public interface IGameState : IModel {
		PlayerId PlayerId { get; }
		ObscuredString PlayerName { get; }
		PlayerProfileVO Profile { get; }
		bool IsInOfflineMode { get; }
	}
}
