/*
 * Announces that the local player is fighting, with the opponent's name as the status message. It
 * dispatches ChangeClientOnlineStatusSignal, which ChatService forwards to the chat model.
 */
using Assets._SuperSpellSaga.Scripts.Features.Chat.Models;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Chat
{
    public class SetFightStatusCommand : ICommand
    {
        public void Execute()
        {
            SuperSpellPlayer remote = null;
            // Keeps the last non-local player found; with none, the null-conditional yields a null
            // message.
            foreach (SuperSpellPlayer player in GlobalContext.GetModel<IPlayerModel>().GetPlayers())
            {
                if (!player.IsLocalPlayer)
                {
                    remote = player;
                }
            }            
            GlobalContext.GetSignal<ChangeClientOnlineStatusSignal>().Dispatch(ChatModel.PlayerStatus.FIGHTING, remote ?.PlayerProfile.PlayerName);
        }
    }
}
