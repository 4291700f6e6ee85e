/*
 * Handles the detach signal by returning a bot-controlled player to human control: it stops the
 * controller and drops it from the shared active list. A player with no controller is ignored
 * without logging.
 */
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Bots.impl;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Commands
{
    public class DetachBotFromPlayerCommand : ICommand<SuperSpellPlayer>
    {
        private readonly MatchBotModel botModel;

        public DetachBotFromPlayerCommand(MatchBotModel botModel)
        {
            this.botModel = botModel;
        }

        public void Execute(SuperSpellPlayer player)
        {
            var botController = botModel.ActiveBots.Find(activeBot => activeBot.Player == player);

            if (botController != null)
            {
                GlobalContext.GetService<MatchLogger>().Log("[DetachBotFromPlayerCommand] Detaching bot from player: {0}", player.PlayerProfile.PlayerName);

                player.PlayerType = EPlayerTypes.Human;

                botController.StopBot();

                // Once removed, later start, stop and turn-update commands no longer reach this
                // controller.
                botModel.ActiveBots.Remove(botController);
            }
        }
    }
}
