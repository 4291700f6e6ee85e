/*
 * Handles a Photon player leaving while a match is running by handing that player's seat to a bot;
 * outside a running match it does nothing. It maps the PhotonPlayer to a match player through the
 * player id in its profile, asks the bot definition service for a bot suited to that player, and
 * dispatches both in AttachBotToPlayerSignal.
 */
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Entities;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Commands
{
    public class PlayerDisconnectedFromMatchCommand : ICommand<PhotonPlayer>
    {
        public PlayerDisconnectedFromMatchCommand()
        {
        }

        public void Execute(PhotonPlayer player)
        {
            if (GlobalContext.GetModel<IMatchStateModel>().IsMatchRunning)
            {
                UnityEngine.Debug.Log("Player left match o.O");
                // MatchClient is built from the PhotonPlayer here only to read the player id from
                // its profile.
                var playerClient = new MatchClient(player);
                var superSpellPlayer = GlobalContext.GetModel<IPlayerModel>().GetPlayer(playerClient.PlayerProfile.PlayerId);
                GlobalContext.GetSignal<AttachBotToPlayerSignal>()
                    .Dispatch(superSpellPlayer, GlobalContext.GetService<BotDefintionService>().GetAppropriatedBotByPlayer(superSpellPlayer));
                // The client stays in the room, so the dropped player's return reaches
                // PlayerReconnectedToMatchCommand.
            }
        }
    }
}
