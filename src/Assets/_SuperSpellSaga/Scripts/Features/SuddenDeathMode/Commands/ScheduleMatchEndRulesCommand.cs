/*
 * Schedules the end-of-match timeline from the game mode: a countdown and the sudden-death start
 * at MatchPhaseSuddenDeathTick, and a countdown alone before MatchPhaseDrawTick. A tick of zero or
 * below disables that part. Each scheduled callback checks TimeOutEnabled when it fires, so
 * turning the timeout off suppresses the signals without removing the callbacks.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SuddenDeathMode.Commands
{
    public class ScheduleMatchEndRulesCommand : ICommand
    {
        public void Execute()
        {
            var gameMode = GlobalContext.GetModel<IMatchConfigurationModel>().GameMode;

            int suddenDeathTick = gameMode.MatchPhaseSuddenDeathTick;

            if(suddenDeathTick > 0)
            {
                CreateCountdown(suddenDeathTick);

                GlobalContext.GetService<MatchTickService>().ExecuteInTick(suddenDeathTick, OnStartSuddenDeath);
            }

            if (gameMode.MatchPhaseDrawTick > 0)
            {
                CreateCountdown(gameMode.MatchPhaseDrawTick);
            }
        }

        private void CreateCountdown(int suddenDeathTick)
        {
            // Ten reports are scheduled at seconds * 5 * 2 ticks before the given tick. For a tick
            // of 600, the values 1 to 10 fire at ticks 590, 580 and so on down to 500.
            for (int i = 0; i < 10; i++)
            {
                int seconds = i + 1;

                GlobalContext.GetService<MatchTickService>().ExecuteInTick(suddenDeathTick - seconds * 5 * 2, () => OnReportCountdown(seconds));
            }
        }


        private void OnStartSuddenDeath()
        {
            if(GlobalContext.GetModel<IMatchStateModel>().TimeOutEnabled)
                GlobalContext.GetSignal<StartSuddenDeathModeSignal>().Dispatch();
        }

        private void OnReportCountdown(int seconds)
        {
            if(GlobalContext.GetModel<IMatchStateModel>().TimeOutEnabled)
                GlobalContext.GetSignal<SuddenDeathCountdownSignal>().Dispatch(seconds);
        }
    }
}
