/*
 * Disposes the chat model, which disconnects the chat peer; ChatConfig binds this command to the
 * application-quit signal.
 */
using Assets._SuperSpellSaga.Scripts.Features.Chat.Models;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Chat
{
    public class CleanUpChatCommand : ICommand
    {
        private readonly ChatModel chatModel;

        public CleanUpChatCommand(ChatModel chatModel)
        {
            this.chatModel = chatModel;
        }

        public void Execute()
        {
            chatModel.Dispose();
        }
    }
}
