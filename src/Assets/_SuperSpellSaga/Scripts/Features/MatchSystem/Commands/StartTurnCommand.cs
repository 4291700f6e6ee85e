/*
 * Begins a new turn: it stamps the turn start with Unity's Time.time, logs it and dispatches
 * TurnUpdatedSignal. If the match is marked as synching, it then requests that synchronization be
 * switched off.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Commands
{
    public class StartTurnCommand : ICommand
    {
        private readonly MatchStateModel model;

        public StartTurnCommand(MatchStateModel model)
        {
            this.model = model;
        }

        public void Execute()
        {
            model.TurnTimeStamp = Time.time;
            GlobalContext.GetService<MatchLogger>().Log("Starting new turn");

            GlobalContext.GetSignal<TurnUpdatedSignal>().Dispatch();

            // The flag is read from IMatchStateModel in GlobalContext, and TurnUpdatedSignal has
            // already been sent before this check.
            if (GlobalContext.GetModel<IMatchStateModel>().IsSynching)
                GlobalContext.GetSignal<UpdateMatchStateSynchronizationSignal>().Dispatch(false);
        }
    }
}
