/*
 * Builds the match scene's game context. Before installation, the base class makes sure the core
 * context exists, and then a match configuration is made sure to exist by falling back to a
 * serialized game mode when none was set. GetConfigs lists the match feature configs to install:
 * two of them are Inspector-assigned assets and the rest are created fresh. Once the context is
 * installed, a setup signal is dispatched. Order matters here: configuration is settled before
 * installation, and setup fires only after the configs are in place.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Config;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Config;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Config;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Config;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Config;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using Assets._SuperSpellSaga.Scripts.GameContexts;
using Assets._SuperSpellSaga.Scripts.Features.ManaSystem;
using Assets._SuperSpellSaga.Scripts.GameData.Bots;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.impl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Assertions;
using Assets._SuperSpellSaga.Scripts.Features.Emotes.Config;
using Assets._SuperSpellSaga.Scripts.Features.Tooltips.Config;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem
{
    public class MatchContextComponent : SuperSpellSagaGameContext
    {
        [SerializeField] private SpellSystemConfig spellSystemConfig;
        [SerializeField] private AGameModeDefinition fallbackGameMode;
        [SerializeField] private MatchArenaConfig arenaConfig;

        protected override void OnBeforeInstallContext()
        {
            // Runs first so the core context is installed before the configuration model is
            // queried below.
            base.OnBeforeInstallContext();
            if (!GlobalContext.GetModel<IMatchConfigurationModel>().IsConfigured)
            {
                // This path reads fallbackGameMode, so the serialized field needs a value whenever
                // a match scene can load without prior configuration.
                Debug.Log("[Match Context] Match not configured. Fallback to game mode: " + (string)fallbackGameMode.Name);
                // Routes the fallback through the configure-match signal with the game mode as
                // payload, rather than writing the model directly.
                GlobalContext.GetSignal<Core.Signals.ConfigureMatchSignal>().Dispatch(fallbackGameMode);
            }
        }

        protected override IEnumerable<IConfigEntry> GetConfigs()
        {
            yield return new MatchConfig();
            yield return new GridSystemConfig();
            yield return new PlayerSystemConfig();
            yield return spellSystemConfig;
            yield return arenaConfig;
            yield return new BotConfig();
            yield return new MatchInputConfig();
            yield return new MatchTutorialConfig();
            yield return new ManaSystemConfig();
            yield return new MatchEmotesConfig();
            yield return new TooltipsConfig();
        }

        protected override void OnContextInstalled()
        {
            // Fires once the configs above are installed, handing control to whatever match setup
            // they registered.
            GlobalContext.GetSignal<SetupMatchSignal>().Dispatch();
        }
    }
}
