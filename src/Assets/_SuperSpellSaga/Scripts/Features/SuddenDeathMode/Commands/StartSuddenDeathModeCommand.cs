/*
 * Switches every player returned by the player model into sudden-death mode, then dispatches
 * SuddenDeathModeStartedSignal, so listeners run only after all players have been switched. The
 * players are gathered into a fresh list that GetPlayers fills.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SuddenDeathMode.Commands
{
    public class StartSuddenDeathModeCommand : ICommand
    {
        public void Execute()
        {
            Debug.Log("start sudden death");

            var players = new List<SuperSpellPlayer>();
            GlobalContext.GetModel<IPlayerModel>().GetPlayers(players);

            foreach (var player in players)
            {
                player.SetSuddenDeathMode();
            }

            GlobalContext.GetSignal<SuddenDeathModeStartedSignal>().Dispatch();
        }
    }
}
