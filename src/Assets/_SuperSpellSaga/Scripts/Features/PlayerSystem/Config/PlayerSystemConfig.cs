/*
 * Registers the player system's services when bound: a PlayerLevelService built from the leveling
 * config of the current game mode. The match configuration model and its GameMode must therefore
 * already be available when Bind runs.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Config
{
    public class PlayerSystemConfig : IConfigEntry
    {
        public void Bind(IBinder binder)
        {
            binder.BindService(
                new PlayerLevelService(
                    GlobalContext.GetModel<IMatchConfigurationModel>().GameMode.LevelingConfig));
        }
    }
}
