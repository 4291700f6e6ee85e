/*
 * Runs on match finish as the mirror of StartBotsCommand: clears the started flag and stops every
 * active controller, and does nothing if bots were never started.
 */
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Models;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Commands
{
    public class StopBotsCommand : ICommand
    {
        private readonly MatchBotModel botModel;

        public StopBotsCommand(MatchBotModel botModel)
        {
            this.botModel = botModel;
        }

        public void Execute()
        {
            if (botModel.BotsStarted)
            {
                // Controllers stay in the active list; only a detach removes them.
                botModel.BotsStarted = false;

                foreach (var activeBot in botModel.ActiveBots)
                {
                    activeBot.StopBot();
                }
            }
        }
    }
}
