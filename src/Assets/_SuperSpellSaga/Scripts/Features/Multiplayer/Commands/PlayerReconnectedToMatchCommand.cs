/*
 * Reverses the disconnect handling when a Photon player connects during a running match: it
 * resolves the match player through the PhotonPlayer's profile id and dispatches
 * DetachBotFromPlayerSignal for that player.
 */
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Entities;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Commands
{
    public class PlayerReconnectedToMatchCommand : ICommand<PhotonPlayer>
    {
        public PlayerReconnectedToMatchCommand()
        {
        }

        public void Execute(PhotonPlayer player)
        {
            if (GlobalContext.GetModel<IMatchStateModel>().IsMatchRunning)
            {
                UnityEngine.Debug.Log("Player reconnected match :D");
                var playerClient = new MatchClient(player);
                var superSpellPlayer = GlobalContext.GetModel<IPlayerModel>().GetPlayer(playerClient.PlayerProfile.PlayerId);
                // A player id unknown to the player model is ignored, and no detach is dispatched.
                if(superSpellPlayer != null)
                {
                    GlobalContext.GetSignal<DetachBotFromPlayerSignal>().Dispatch(superSpellPlayer);
                }
            }
        }
    }
}
