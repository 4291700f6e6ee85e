/*
 * Prepares a match from the configured game mode. It rebuilds the player list, sends the grid
 * setup and spell-chain rules out by signal, and lets the game mode build and start a match
 * instance on MatchStateModel. Finally it schedules MatchReadyToStartSignal through TimerService
 * with a zero delay instead of dispatching it inline. Participants are set up before the grid and
 * the input rules.
 */
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Models.impl;
using Assets._SuperSpellSaga.Scripts.Game.Match;
using Assets._SuperSpellSaga.Scripts.Game.Match.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Commands
{
    public class SetupMatchCommand : ICommand
    {
        private readonly PlayerModel playerModel;
        private readonly MatchStateModel matchStateModel;
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(SetupMatchCommand));

        public SetupMatchCommand(PlayerModel playerModel, MatchStateModel matchStateModel)
        {
            this.playerModel = playerModel;
            this.matchStateModel = matchStateModel;
        }

        public void Execute()
        {
            var matchConfigurationModel = GlobalContext.GetModel<IMatchConfigurationModel>();
            var gameMode = matchConfigurationModel.GameMode;

            playerModel.PlayerList.Clear();

            LOGGER.LogInfo("Match setup: {0}", gameMode.Name);

            SetupParticipants(gameMode);
            SetupGrid(gameMode);
            SetupInput(gameMode);

            // SetupMatch receives the match state model and returns the instance, which is started
            // at once. Both steps happen only after the player, grid and input setup above has
            // been sent.
            var matchInstance = gameMode.SetupMatch(matchStateModel);
            matchInstance.Start();

            // This is a zero-delay timer rather than a direct Dispatch, so when the signal fires
            // depends on TimerService.
            GlobalContext.GetService<TimerService>().AddTimer(() =>
            {
                GlobalContext.GetSignal<MatchReadyToStartSignal>().Dispatch();
            }, 0f);
        }

        private void SetupGrid(IGameMode gameMode)
        {
            GlobalContext.GetSignal<SetupGridSignal>()
                         .Dispatch(new GridSetupVO(gameMode.GridCreator, gameMode.GridConfiguration.WaveCardCount));
        }

        private void SetupInput(IGameMode gameMode)
        {
            GlobalContext.GetSignal<SetSpellChainInputRulesSignal>().Dispatch(gameMode.SpellChainRuleSet);
        }

        private void SetupParticipants(IGameMode gameMode)
        {
            playerModel.PlayerList.Clear();
            // One player is created for each participant the game mode reports.
            foreach (var matchParticipant in gameMode.GetMatchParticipants())
                playerModel.PlayerList.Add(matchParticipant.Create());

            playerModel.SortPlayerList();

            // IDs are assigned after sorting, so they follow the sorted order: three players get
            // 0, 1 and 2, from first to last in the sorted list.
            var matchPlayerId = 0;
            foreach (var player in playerModel.PlayerList)
            {
                player.SetMatchPlayerId(matchPlayerId);
                matchPlayerId++;
                Debug.Log(player);
            }
        }
    }
}
