/*
 * Runs one match as a sequence of ticks grouped into turns. Callers set the finish and turn
 * conditions and the MatchTicker, whose Tickable becomes GameTick, and then call Start. Start also
 * listens for StopMatchSignal and scene loads, and either one stops the ticker. On a turn-boundary
 * tick, GameTick waits for the turn conditions, then ends the old turn, advances the counter and
 * starts the new turn through signals. After each completed tick the finish conditions are
 * checked, and when all of them hold the match moves to GAME_OVER and the game mode is told to
 * finish.
 */
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Game.Match.Signals;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.StateMachines.api;
using Galbezo.Scripts.Logger;
using System.Collections.Generic;
using UnityEngine;
using LOGGER = Galbezo.Scripts.Logger.LogManager;
using MAIN_LOGGER = Galbezo.Scripts.Logger.GalbezoLogger;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;

namespace Assets._SuperSpellSaga.Scripts.Game.Match
{
    public class SSHMatch
    {
        static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(SSHMatch));
        IGameMode gameMode;
        MatchStateModel matchStateModel;
        MatchTicker matchTicker;

        List<IStateCondition> finishConditions;
        List<IStateCondition> turnConditions;

        public SSHMatch(IGameMode gameMode, MatchStateModel matchStateModel)
        {
            this.gameMode = gameMode;
            this.matchStateModel = matchStateModel;
        }

        public void Start()
        {
            GlobalContext.GetSignal<StopMatchSignal>().AddListener(this.StopGame);
            GlobalContext.GetSignal<StartedLoadingSceneSignal>().AddListener(OnStartedLoadingSceneSignal);


            // matchTicker is null until SetMatchTicker runs, so that call must come before Start.
            matchTicker.StartTick();
        }

        public void SetConditions(List<IStateCondition> finishConditions, List<IStateCondition> turnConditions)
        {
            this.finishConditions = finishConditions;
            this.turnConditions = turnConditions;
        }

        public void SetMatchTicker(MatchTicker matchTicker)
        {
            this.matchTicker = matchTicker;
            this.matchTicker.Tickable = this.GameTick;
        }

        /// <summary>
        /// Stops ticking without setting GAME_OVER or calling FinishMatch, unlike the finish path
        /// in GameTick.
        /// </summary>
        public void StopGame()
        {
            LOGGER.LogInfo("STOPPED MATCH!");
            GlobalContext.GetSignal<StopMatchSignal>().RemoveListener(this.StopGame);
            GlobalContext.GetSignal<StartedLoadingSceneSignal>().RemoveListener(OnStartedLoadingSceneSignal);

            matchTicker.StopTick();
        }

        public void GameTick()
        {
            // With five ticks per turn, ticks 0, 5, 10 and so on leave a remainder of 0 and run
            // the turn-boundary logic. At 0.1 s per tick that is every 0.5 s.
            this.matchStateModel.TicksOfTurn = (int)this.matchStateModel.CurrentTick % MatchTypes.TICKS_PER_TURN;

            if ((int)this.matchStateModel.TicksOfTurn == 0)
            {
                foreach (var condition in this.turnConditions)
                {
                    // Returning here skips the CurrentTick increment, so the same boundary tick is
                    // tried again on the next timer call until every turn condition holds.
                    if (!condition.IsFullfilled())
                        return;
                }

                // EndTurn runs before SwitchTurn, so end-phase listeners still see the old
                // CurrentTurn.
                this.EndTurn();
                this.SwitchTurn();

                this.StartTurn();
            }

            this.matchStateModel.CurrentTick++;

            this.matchStateModel.LastTickTimeStamp = Time.time;
            GlobalContext.GetSignal<MatchTickSignal>().Dispatch();

            bool gameOver = true;
            // The match ends only when all finish conditions hold, so an empty list ends it on the
            // first completed tick.
            foreach (var condition in this.finishConditions)
            {
                if (!condition.IsFullfilled())
                {
                    gameOver = false;
                    break;
                }
            }
            if (gameOver)
            {
                LOGGER.LogInfo("FINISHED MATCH!");
                GlobalContext.GetSignal<StopMatchSignal>().RemoveListener(this.StopGame);

                // The ticker stops before FinishMatch runs, so GameTick is not called again once
                // the match is over.
                matchTicker.StopTick();

                this.SetMatchPhase(EMatchPhases.GAME_OVER);

                gameMode.FinishMatch();
            }
        }

        private void SwitchTurn()
        {
            this.matchStateModel.CurrentTurn++;
            this.matchStateModel.TicksOfTurn = 0;
        }

        void StartTurn()
        {
            // Waves spawn on turn 1 and on every multiple of WaveTurnInterval, and only while
            // AutoSpawnWaves is on. With an interval of 4 that is turns 1, 4, 8 and 12.
            if ((int)this.matchStateModel.CurrentTurn == 1 ||
                (int)this.matchStateModel.CurrentTurn % (int)gameMode.GridConfiguration.WaveTurnInterval == 0)
            {
                var waveModel = GlobalContext.GetModel<IGridWaveModel>();
                if ((bool)waveModel.AutoSpawnWaves)
                {
                    GlobalContext.GetSignal<SpawnNextWaveSignal>().Dispatch();
                }
            }

            // The phase becomes PHASE_NEWTURN only after the PreTurnStart listeners have run, and
            // PHASE_PLAYER_STARTNEWTURN only after PostTurnStart; the grid update comes last.
            var executionSignal = GlobalContext.GetSignal<ExecuteTurnPhaseSignal>();
            executionSignal.Dispatch(ETurnPhases.PreTurnStart);
            SetMatchPhase(EMatchPhases.PHASE_NEWTURN);
            executionSignal.Dispatch(ETurnPhases.TurnStart);
            executionSignal.Dispatch(ETurnPhases.PostTurnStart);
            SetMatchPhase(EMatchPhases.PHASE_PLAYER_STARTNEWTURN);

            GlobalContext.GetSignal<UpdateGridsSignal>().Dispatch();
        }

        void EndTurn()
        {
            var executionSignal = GlobalContext.GetSignal<ExecuteTurnPhaseSignal>();
            executionSignal.Dispatch(ETurnPhases.PreTurnEnd);
            executionSignal.Dispatch(ETurnPhases.TurnEnd);
            executionSignal.Dispatch(ETurnPhases.PostTurnEnd);
        }

        void SetMatchPhase(EMatchPhases phase)
        {
            // The phase is only dispatched as a signal; this class never writes it to
            // matchStateModel itself.
            GlobalContext.GetSignal<SetMatchPhaseSignal>().Dispatch(phase);
        }
        void OnStartedLoadingSceneSignal(string scene)
        {
            this.StopGame();
        }
    }
}
