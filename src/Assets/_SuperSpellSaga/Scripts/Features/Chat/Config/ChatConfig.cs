/*
 * Wires up the chat feature around one ChatModel, shared by the model binding, the ChatService and
 * the quit cleanup command. The service is initialised before it is bound, so its profile and
 * status listeners are already attached. Quitting the application disposes that same model,
 * closing the chat connection.
 */
using Assets._SuperSpellSaga.Scripts.Features.Chat.Models;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Chat.Config
{
    public class ChatConfig : IConfigEntry
    {
        public void Bind(IBinder binder)
        {
            ChatModel chatModel = new ChatModel();
            binder.BindModel<IChatModel>(chatModel);
            
            ChatService chatService = new ChatService(chatModel);
            chatService.Init();
            binder.BindService<ChatService>(chatService);

            ApplicationQuitSignal applicationQuitSignal = GlobalContext.GetSignal<ApplicationQuitSignal>();
            binder.SignalBinder.BindCommand(applicationQuitSignal, new CleanUpChatCommand(chatModel));
        }
    }
}
