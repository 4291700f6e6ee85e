/*
 * Runs at each turn start and copies the match's current turn onto the reported turn of every
 * player with an active bot controller.
 */
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Commands
{
    public class UpdateBotTurnsCommand : ICommand
    {
        private readonly MatchBotModel botModel;

        public UpdateBotTurnsCommand(MatchBotModel botModel)
        {
            this.botModel = botModel;
        }

        public void Execute()
        {
            // Read once before the loop so all bots get the same value; with no active bots
            // nothing is written.
            var turn = GlobalContext.GetModel<IMatchStateModel>().CurrentTurn;
            foreach (var botController in botModel.ActiveBots)
            {
                botController.Player.ReportedTurn = turn;
            }
        }
    }
}
