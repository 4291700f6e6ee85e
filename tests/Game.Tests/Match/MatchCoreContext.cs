using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.Commands;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Communication;
using UnityUtilities.Coroutines.impl;

namespace Game.Tests.Match
{
    /// <summary>
    /// The parts of the game's core context that a match reads, bound as the core config and the
    /// local player's config bind them (those files are not in the build yet); the game database
    /// comes in through the serialized DatabaseConfigDefinition, as in the game.
    /// </summary>
    public class MatchCoreContext : GameContextDefinition
    {
        public GameState LocalPlayer;

        protected override IEnumerable<IConfigEntry> GetConfigs()
        {
            yield return new CoreParts(LocalPlayer);
        }

        private class CoreParts : IConfigEntry
        {
            private readonly GameState localPlayer;

            public CoreParts(GameState localPlayer)
            {
                this.localPlayer = localPlayer;
            }

            public void Bind(IBinder binder)
            {
                var matchConfigurationModel = new MatchConfigurationModel();
                binder.BindModel<IMatchConfigurationModel>(matchConfigurationModel);
                binder.SignalBinder.BindCommand<IGameMode>(GlobalContext.GetSignal<ConfigureMatchSignal>(),
                    new ConfigureMatchCommand(matchConfigurationModel));
                binder.BindService<CoroutineService>(new CoroutineService());
                binder.BindService<RandomGenerator>(new RandomGenerator());
                binder.BindService<TimerService>(new TimerService());
                binder.BindService<PlayerIdGenerator>(new PlayerIdGenerator());
                binder.BindService<SpellCalculationService>(new SpellCalculationService());
                binder.BindModel<IGameState>(localPlayer);
                binder.BindService(new MapProgressService());
                binder.BindService<AudioPlayerService>(new AudioPlayerService());
            }
        }
    }
}
