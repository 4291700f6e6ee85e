/*
 * Implements the config-entry contract with a Bind method that adds nothing to the binder.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration {
    public class MatchConfigurationConfig : IConfigEntry {
        public void Bind(IBinder binder) {
        }
    }
}
