/*
 * Scripts the opponent's moves in a tutorial match. For each given grid coordinate it schedules a
 * selection of that entry on the opponent's grid, optionally pausing between picks, and then
 * schedules a lock-in of the selection. Every action is sent through ScheduleActionSignal.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match
{
    public class BotInputTutorialStep : ITutorialStep
    {
        /// <summary>
        /// Seconds to wait after each selection. Zero or less schedules all picks in the same
        /// frame.
        /// </summary>
        private readonly float inputDelay;
        private readonly GridCoordinateVO[] inputCoordinateVos;

        public BotInputTutorialStep(float inputDelay, params GridCoordinateVO[] inputCoordinateVos)
        {
            this.inputDelay = inputDelay;
            this.inputCoordinateVos = inputCoordinateVos;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            var opponent = GlobalContext.GetService<PlayerService>().GetOpponentOfLocalPlayer();
            // Coordinates are looked up on the opponent's grid, not the local player's. An empty
            // coordinate list goes straight to the lock-in.
            foreach (var coordinateVo in inputCoordinateVos)
            {
                var selectedEntry = GlobalContext.GetModel<IGridModel>().GetGrid(opponent).GetEntry(coordinateVo);
                // Each action is stamped one turn before the next possible execution turn: a next
                // possible turn of 12 gives turn 11. The turn is read again for every pick, after
                // any delay.
                var executionTurn = (ObscuredInt)((int)GlobalContext.GetService<MatchActionService>().GetNextPossibleExecutionTurn() - 1);
                var action = new SelectEntryAction(opponent, executionTurn, selectedEntry.Id);
                GlobalContext.GetSignal<ScheduleActionSignal>().Dispatch(action);

                if (inputDelay > 0)
                {
                    yield return new WaitForSeconds(inputDelay);
                }
            }

            // Read again instead of reusing the last pick's turn, so the lock-in uses the value
            // that is current after all delays.
            var lockInTurn = (ObscuredInt)((int)GlobalContext.GetService<MatchActionService>().GetNextPossibleExecutionTurn() - 1);
            var lockInAction = new LockInSelectionAction(opponent, lockInTurn);
            GlobalContext.GetSignal<ScheduleActionSignal>().Dispatch(lockInAction);
        }
    }
}
