/*
 * Marks the match as running, sets its phase to STARTED and dispatches MatchStartedSignal. If
 * IsMatchRunning is already true, it logs an error and changes nothing.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Commands
{
    public class StartMatchCommand : ICommand
    {
        private readonly MatchStateModel model;

        public StartMatchCommand(MatchStateModel model)
        {
            this.model = model;
        }

        public void Execute()
        {
            if (model.IsMatchRunning)
            {
                Debug.LogError("[StartMatchCommand] Match already started!");
            }
            else
            {
                Debug.Log("[StartMatchCommand] Match started!");

                model.IsMatchRunning = true;
                // The phase is written straight to the model here, so MatchStartedSignal is the
                // only signal this command sends.
                model.MatchPhase = EMatchPhases.STARTED;

                GlobalContext.GetSignal<MatchStartedSignal>().Dispatch();
            }
        }
    }
}
