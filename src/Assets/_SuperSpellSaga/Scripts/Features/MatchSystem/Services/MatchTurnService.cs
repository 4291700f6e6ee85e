/*
 * Converts between turns, ticks and game time for a match, and runs callbacks scheduled for a
 * later turn. Every result is derived from the shared match state model (current turn, ticks
 * already spent in the turn, turn timestamp) plus fixed match constants. Callbacks are grouped per
 * turn. The constructor hooks OnNextTurn to the TurnStart phase, which fires the group for the
 * turn the model reports and then drops it.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.impl;
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Game.Match;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Services
{
    public class MatchTurnService : AModelService<MatchStateModel, IMatchStateModel>
    {
        /// <summary>
        /// Turn number to the multicast delegate of every callback waiting for that turn. An entry
        /// is removed once it has fired.
        /// </summary>
        private readonly Dictionary<int, Action> callbacks;

        public ObscuredInt TicksPerTurn
        {
            get { return MatchTypes.TICKS_PER_TURN; }
        }

        public ObscuredInt LockStepTurns
        {
            get { return MatchTypes.LOCKSTEP_TURNS; }
        }

        public MatchTurnService(MatchStateModel model) : base(model)
        {
            var turnPhaseModel = GlobalContext.GetModel<ITurnPhaseModel>();
            turnPhaseModel.RegisterAction(ETurnPhases.TurnStart, OnNextTurn);

            callbacks = new Dictionary<int, Action>();
        }

        public ObscuredInt GetNextLockStepTurn()
        {
            // Example: current turn 7 with 3 lockstep turns gives 10.
            return model.CurrentTurn + LockStepTurns;
        }

        public ObscuredInt GetNextTurnStartTick()
        {
            var nextTurn = model.CurrentTurn + 1;
            // Turns are 1-based, so the next turn's first tick comes from
            // GetStartTickOfTurn(CurrentTurn + 1).
            return GetStartTickOfTurn(nextTurn);
        }

        /// <summary>
        /// Returns how many ticks left until the next turn starts
        /// </summary>
        public ObscuredInt GetTicksTilNextTurn()
        {
            // Example: 10 ticks per turn with 4 ticks already spent gives 6.
            return TicksPerTurn - model.TicksOfTurn;
        }

        public float GetTimeUntilTurn(int turn)
        {
            var turnOffset = turn - model.CurrentTurn;
            // Only future turns produce a positive time. The current turn and past turns return 0.
            if ( turnOffset > 0 )
            {
                // Example: turn stamp 10s, duration 2s, current turn 3 and target turn 5 give a
                // start of 14s, minus Time.time.
                var turnStart = model.TurnTimeStamp + turnOffset * GetTurnDuration();
                return turnStart - Time.time;
            }

            return 0f;
        }

        public float GetNextTurnTime()
        {
            return model.TurnTimeStamp + GetTurnDuration();
        }

        public ObscuredInt GetStartTickOfTurn(ObscuredInt turn)
        {
            // Example: with 10 ticks per turn, turn 1 starts at tick 1 and turn 3 at tick 21.
            return TicksPerTurn * (turn - 1) + 1;
        }

        public float GetTurnDuration()
        {
            return MatchTypes.TURN_TIME;
        }

        public void DelayCall(int delayInTurns, Action callback)
        {
            var turn = model.CurrentTurn + delayInTurns;
            ExecuteInTurn(turn, callback);
        }

        public void ExecuteInTurn(int turn, Action callback)
        {
            var currentTurn = model.CurrentTurn;
            // A turn that is already reached or passed runs the callback at once and never stores
            // it.
            if (turn <= currentTurn)
            {
                callback();
                return;
            }

            // A second callback for the same turn is chained onto the existing delegate, so both
            // run in order of registration.
            if (!callbacks.TryGetValue(turn, out var action))
                action = callback;
            else action += callback;

            callbacks[turn] = action;
        }

        public void RemoveCallback(int turn, Action callback)
        {
            if (callbacks.TryGetValue(turn, out var action))
            {
                // Removing the last callback leaves a null delegate in the dictionary. OnNextTurn
                // tolerates this with ?.Invoke.
                action -= callback;
                callbacks[turn] = action;
            }
        }

        private void OnNextTurn()
        {
            var currentTurn = model.CurrentTurn;
            // Only the entry for exactly the current turn is looked up.
            if (callbacks.TryGetValue(currentTurn, out var action))
            {
                action?.Invoke();
                // Removed after invoking, so each group fires at most once.
                callbacks.Remove(currentTurn);
            }
        }
    }
}
