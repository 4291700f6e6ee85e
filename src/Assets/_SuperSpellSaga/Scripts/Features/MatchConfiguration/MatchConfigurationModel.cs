/*
 * Holds the selected game mode; IsConfigured is true whenever GameMode is non-null and becomes
 * false again if GameMode is set back to null.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using GameUtilities.Communication.Models.api;
using GameUtilities.StateMachines.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration {
    public class MatchConfigurationModel : IMatchConfigurationModel {
        public bool IsConfigured {
            get { return this.GameMode != null; }
        }

        public IGameMode GameMode { get; set; }
    }
}
