/*
 * Model contract that reports whether a match is configured and exposes the chosen game mode.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration {
	public interface IMatchConfigurationModel : IModel {
		bool IsConfigured { get; }
		IGameMode GameMode { get; }
	}
}
