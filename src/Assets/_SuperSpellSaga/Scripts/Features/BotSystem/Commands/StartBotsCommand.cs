/*
 * Runs on match start: sets the shared started flag and starts every controller attached so far.
 */
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Models;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Commands
{
    public class StartBotsCommand : ICommand
    {
        private readonly MatchBotModel botModel;

        public StartBotsCommand(MatchBotModel botModel)
        {
            this.botModel = botModel;
        }

        public void Execute()
        {
            if (!botModel.BotsStarted)
            {
                GlobalContext.GetService<MatchLogger>().Log("[StartBotsCommand] Starting bots");

                // Set before the loop, so from here on AttachBotToPlayerCommand starts newly
                // attached bots itself; the guard turns a repeated start into a no-op.
                botModel.BotsStarted = true;

                foreach (var activeBot in botModel.ActiveBots)
                {
                    activeBot.StartBot();
                }
            }
        }
    }
}
