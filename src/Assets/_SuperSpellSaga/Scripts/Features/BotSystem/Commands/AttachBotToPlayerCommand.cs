/*
 * Handles the attach signal by giving a player a bot controller, adding it to the shared
 * MatchBotModel list, marking the player as a bot and syncing its reported turn. A player that
 * already has a controller only gets a warning. Whether the new bot starts at once depends on
 * whether bots have already been started.
 */
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Bots.impl;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using Galbezo.Scripts.Logger;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Commands
{
    public class AttachBotToPlayerCommand : ICommand<SuperSpellPlayer, BotDefinition>
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(AttachBotToPlayerCommand));

        private readonly MatchBotModel botModel;

        public AttachBotToPlayerCommand(MatchBotModel botModel)
        {
            this.botModel = botModel;
        }

        public void Execute(SuperSpellPlayer player, BotDefinition botDefinition)
        {
            // Lookup compares player references, so a second attach for the same player object
            // keeps the first controller and its definition.
            var botController = botModel.ActiveBots.Find(activeBot => activeBot.Player == player);

            if (botController == null)
            {
                LOGGER.LogInfo("[AttachBotToPlayerCommand] Attaching bot to player: " + player.PlayerProfile.PlayerName);

                botController = BotBehaviourController.Create(player, botDefinition);
                botModel.ActiveBots.Add(botController);

                // Aligns the new bot with the current turn at once, since UpdateBotTurnsCommand
                // only refreshes this at the next turn start.
                player.ReportedTurn = GlobalContext.GetModel<IMatchStateModel>().CurrentTurn;

                player.PlayerType = EPlayerTypes.Bot;

                // Bots attached before the start are started by StartBotsCommand, which runs its
                // loop only once, so bots attached later must start here.
                if (botModel.BotsStarted)
                {
                    botController.StartBot();
                }
            }
            else
            {
                LOGGER.LogWarning("[AttachBotToPlayerCommand] Player already has a bot: " + player.PlayerProfile.PlayerName);
            }
        }
    }
}
